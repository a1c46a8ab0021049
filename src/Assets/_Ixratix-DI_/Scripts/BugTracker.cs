/*
 * Once at startup, fetches comments for bugNum over HTTP and writes the response text to the log.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BugTracker : MonoBehaviour
{
    public int bugNum;

    IEnumerator Start()
    {
        WWW www = new WWW("http://bugtracker.example/simulator/report/getComments.php?id=" + bugNum);
        yield return www;

        Debug.Log(www.text);
    }
};
