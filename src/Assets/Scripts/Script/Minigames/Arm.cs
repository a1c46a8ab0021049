/*
 * Lets the player hold and release the mouse to throw paper in the first minigame. On release,
 * Drop plays the arm clip, then spawns a paper rigidbody whose yaw comes from the cursor's x and
 * whose speed comes from its y. Input counts only while no clip plays, games[0].move is true and
 * helpText[0] is empty. Drop clears move, so the next throw waits until GameCont.EndDropPaper sets
 * it again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Arm : MonoBehaviour
{
    public Vector2 limitX = new Vector2(-3.5f, -3.2f);	// Пределы
    public float speed = -0.5f;							// Скорость
    public Rigidbody paperPrefab;	// Бумага
    public Transform paperSpawn;	// Рождение бумаги
    public Animation a;				// Анимации
    float xPos;			// Позиция руки
    bool pressed;		// Нажато

    // Начальная зона
    float startZone;

    public virtual void Update()
    {
        if (!a.isPlaying && GameCont.use.games[0].move && Cont.use.helpText[0] == string.Empty)
        {
            if (Input.GetMouseButton(0))
            {
                pressed = true;
            }
            else if (pressed)
            {
                StartCoroutine(Drop());
            }
        }
    }

    // Бросок
    public virtual IEnumerator Drop()
    {
        pressed = false;
        GameCont.use.games[0].move = false;

        a.Play("gameArmDrop");
        // The paper spawns a third of the way into the drop clip, so it leaves the hand mid-swing.
        yield return new WaitForSeconds(a["gameArmDrop"].length / 3);
        float dropZone = Screen.height / 16 * 9;
        float cMousePos = Input.mousePosition.x;

        xPos = Screen.width / 2;
        if (dropZone < Screen.width)
        {
            xPos -= (Screen.width - dropZone) / 8;
            cMousePos -= (Screen.width - dropZone) / 8;
        }

        // At 1920x1080, dropZone is 603 (1080/16 is integer division, giving 67) and xPos is
        // 795.375, so a release at x=1200 gives dir ≈ 0.265, a yaw of about 24 degrees.
        float dir = (cMousePos - xPos) / dropZone  / 1.5f;
        float force = Input.mousePosition.y / Screen.height;
        Debug.Log("Direction: " + dir + "\nForce:" + force);

        Vector3 spawnAngles = paperSpawn.localEulerAngles;
        spawnAngles.y = dir * 90;
        paperSpawn.localEulerAngles = spawnAngles;
        Rigidbody paper = (Rigidbody)Instantiate(paperPrefab, paperSpawn.position, paperSpawn.rotation);
        // Force runs from 0 at the bottom edge to 1 at the top, so launch speed reaches at most 20
        // along the spawn's local x.
        paper.velocity = paperSpawn.TransformDirection(force * 20, 0, 0);
    }

    /// <summary>
    /// Clearing pressed here stops a press held when the arm was disabled from firing a throw once
    /// it is re-enabled.
    /// </summary>
    public virtual void OnDisable()
    {
        pressed = false;
    }
}
