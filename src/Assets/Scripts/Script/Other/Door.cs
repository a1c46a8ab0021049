/*
 * Opens the door once per use: the work flag blocks retriggering until Close runs, and Close acts
 * only while the door is open. When data.doorEvent is 0, the door closes itself after two seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Door : MonoBehaviour
{
    public Animation a;
    bool work;

    public virtual IEnumerator ObjectAnswer()
    {
        if (!work)
        {
            work = true;
            StartCoroutine(Cont.use.DoorOpen());
            a.Play("open");

            if (Cont.use.data.doorEvent == 0)
            {
                yield return new WaitForSeconds(2);
                Close();
            }
        }
    }

    public virtual void Close()
    {
        if (work)
        {
            a.Play("close");
            work = false;
        }
    }
}
