/*
 * On click, cross-fades to "hitLamp" and, after 2.5 seconds, plays "lamp" only if no later click
 * restarted the sequence.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AnimLamp : MonoBehaviour
{
    public Animation anim;

    int clickCount = 0;

    IEnumerator OnMouseDown()
    {
        anim.Stop();

        clickCount++;
        int cClickCount = clickCount;

        anim.CrossFade("hitLamp", 0.5f);

        yield return new WaitForSeconds(2.5f);

        if (cClickCount == clickCount)
            anim.Play("lamp");
    }
};
