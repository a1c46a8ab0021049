/*
 * Moves the main camera. When the screen is portrait, a mouse or touch drag scrolls it along x
 * within camLimit; when it is landscape, x snaps to 0. If the camera is away from its start depth,
 * it eases back to it. Shop and CustomPos tween the camera to fixed poses with iTween. While they
 * do, the smooth, customPos and Cont.use.shop flags keep Update from moving the camera. Start
 * stores the instance in the static use and lines the camera up with the player's x.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraCont : MonoBehaviour
{
    [System.NonSerialized]
    public static CameraCont use;

    public Vector2 camLimit;
    public LayerMask[] layers;

    Vector2 lastPosition;
    Vector2 objPos;

    bool swipingX = false;
    bool swipingY = false;

    Vector2 tr;
    Vector2 shift;

    public bool scrollStat = false;
    bool customPos;

    bool smooth = false;

    public Vector3 custom;

    Vector3 startPos = new Vector3(0, 1.5f, -12.95f);

    IEnumerator Start()
    {
        use = this;
        // The scene position replaces the inline default, so Update and ResetCameraPos return to
        // where the camera was placed.
        startPos = transform.position;

        // Cont.use may be assigned by another Start in this frame, so this waits once, until the
        // end of the frame.
        if (Cont.use == null)
            yield return new WaitForEndOfFrame();

        float v = Cont.use.player.transform.position.x;

        Vector3 t = transform.position;
        t.x = v;
        transform.position = t;
    }

    void Update()
    {
        // Portrait means width is less than height; only portrait allows drag scrolling and
        // following the player's x in ResetCameraPos.
        scrollStat = Screen.width < Screen.height;

        if (smooth == false && Cont.use.shop == false && customPos == false)
        {
            // The camera only scrolls at its start depth or when a custom target is set; otherwise
            // the else branch moves y and z back toward startPos at 10 units per second.
            if (transform.position.z == startPos.z || custom != Vector3.zero)
            {
                if (scrollStat == true)
                {
                    if (custom == Vector3.zero)
                    {
                        // Dragging is blocked while a help title is shown (ClickInfo fills
                        // helpText) or the menu is open.
                        if (Cont.use.helpText[0] == string.Empty && Cont.use.menu == false)
                        {
                            float v = Scroll(0, transform.position.x, camLimit, 7, true);

                            Vector3 t = transform.position;
                            t.x = v;
                            transform.position = t;
                        }
                    }
                    else
                        transform.position = Vector3.MoveTowards(transform.position, custom, 10 * Time.deltaTime);
                }
                else
                {
                    int v = 0;

                    Vector3 t = transform.position;
                    t.x = v;
                    transform.position = t;
                }
            }
            else
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x, startPos.y, startPos.z), 10 * Time.deltaTime);
        }
    }

    /// <summary>
    /// Turns a drag into a position on one axis: dir 0 uses x and Screen.width, dir 1 uses y and
    /// Screen.height. On the frame the press starts, it records the pointer and the current value
    /// v; on later frames it returns start minus delta times speed over screen size. With shiftStat
    /// set, values past the limits move only a seventh as far, then spring back at 5 units per
    /// second after release. Example: width 1000, 500 px drag right, speed 7 moves 3.5 units left.
    /// </summary>
    public float Scroll(int dir, float v, Vector2 limit, float speed, bool shiftStat)
    {
        float input = 0;

        if (Input.GetMouseButton(0))
        {
            if (dir == 0 && swipingX == false || dir == 1 && swipingY == false)
            {
                lastPosition = Input.mousePosition;

                if (dir == 0)
                {
                    objPos.x = v;
                    swipingX = true;
                }
                else
                {
                    objPos.y = v;
                    swipingY = true;
                }
            }
            else
                tr = (Vector2)(Input.mousePosition - (Vector3)lastPosition);
        }
        else
        {
            tr = Vector2.zero;

            swipingX = false;
            swipingY = false;

            lastPosition = Vector2.zero;
        }

        float s = 0;
        if (tr.x != 0 && swipingX == true && dir == 0 || tr.y != 0 && swipingY == true && dir == 1)
        {
            if (dir == 0)
                input = objPos.x - tr.x * speed / Screen.width;
            else
                input = objPos.y - tr.y * speed / Screen.height;

            if (shiftStat == true)
                s = (Mathf.Abs(input) - limit.y) / 7;
            else
                s = 0;

            if (dir == 0)
                shift.x = s;
            else
                shift.y = s;
        }
        else
            input = v;


        if (shiftStat == true)
        {
            if (shift.x > 0 && swipingX == false && dir == 0)
            {
                shift.x = Mathf.MoveTowards(shift.x, 0, 5 * Time.deltaTime);
                s = shift.x;
            }
            else if (shift.y > 0 && swipingY == false && dir == 1)
            {
                shift.y = Mathf.MoveTowards(shift.y, 0, 5 * Time.deltaTime);
                s = shift.y;
            }
        }

        // Inside the limits the input passes through unchanged; outside, it is clamped to the
        // limit plus the current spring offset.
        if (input < limit.x)
            input = limit.x - s;
        else if (input > limit.y)
            input = limit.y + s;
        else
            s = 0;

        return input;
    }

    /// <summary>
    /// Opening (v true) tweens to a preset pose picked by pcNum and shows layers[1] after 0.1 s;
    /// any other pcNum leaves the pose unchanged. Closing clears shop at once, resets the pose and
    /// shows layers[0]. smooth stays true for the whole 0.5 s tween so that Update does not fight
    /// it.
    /// </summary>
    public IEnumerator Shop(bool v)
    {
        smooth = true;

        if (v == true)
        {
            if (Cont.use.pc.pcNum == 0)
            {
                iTween.MoveTo(Camera.main.gameObject, new Vector3(-2.475f, 0.63f, -5.11f), 0.5f);
                iTween.RotateTo(Camera.main.gameObject, new Vector3(0, -95.2f, 0), 0.5f);
            }
            else if (Cont.use.pc.pcNum == 1)
            {
                iTween.MoveTo(Camera.main.gameObject, new Vector3(-2.875f, 0.97f, -5.275f), 0.5f);
                iTween.RotateTo(Camera.main.gameObject, new Vector3(30, -90, 0), 0.5f);
            }
            else if (Cont.use.pc.pcNum == 2)
            {
                iTween.MoveTo(Camera.main.gameObject, new Vector3(-2.170f, 0.65f, -5.420f), 0.5f);
                iTween.RotateTo(Camera.main.gameObject, new Vector3(0, -90, 0), 0.5f);
            }
            else if (Cont.use.pc.pcNum == 3)
            {
                iTween.MoveTo(Camera.main.gameObject, new Vector3(-2.730f, 1.16f, -5.3f), 0.5f);
                iTween.RotateTo(Camera.main.gameObject, new Vector3(30, -90, 0), 0.5f);
            }

            yield return new WaitForSeconds(0.1f);

            Camera.main.cullingMask = layers[1];
        }
        else
        {
            Cont.use.shop = v;

            ResetCameraPos();

            yield return new WaitForSeconds(0.1f);

            Camera.main.cullingMask = layers[0];
        }


        yield return new WaitForSeconds(0.4f);

        // When opening, shop only becomes true after the tween has had time to finish.
        Cont.use.shop = v;
        smooth = false;
    }

    /// <summary>
    /// Tweens back to startPos height and depth with zero rotation; x follows the player in
    /// portrait and is 0 in landscape.
    /// </summary>
    public void ResetCameraPos()
    {
        float v = 0;

        if (scrollStat == true)
            v = Cont.use.player.transform.position.x;
        else
            v = 0;

        iTween.MoveTo(Camera.main.gameObject, new Vector3(v, startPos.y, startPos.z), 0.5f);
        iTween.RotateTo(Camera.main.gameObject, Vector3.zero, 0.5f);
    }

    public void CustomPos(Vector3 t, Vector3 r)
    {
        // Passing two zero vectors releases the custom pose, so Update takes control again after
        // the reset tween.
        customPos = t != Vector3.zero || r != Vector3.zero;

        if (customPos == true)
        {
            iTween.MoveTo(Camera.main.gameObject, t, 0.5f);
            iTween.RotateTo(Camera.main.gameObject, r, 0.5f);
        }
        else
            ResetCameraPos();
    }
};
