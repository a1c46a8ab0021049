/*
 * Clicking the object shows its title and text through Cont.use.helpText.
 */
using UnityEngine;

[System.Serializable]
public class ClickInfo : MonoBehaviour
{
    public string title;

    public string text;

    void OnMouseDown()
    {
        Cont.use.helpText[0] = title;
        Cont.use.helpText[1] = text;
    }
};
