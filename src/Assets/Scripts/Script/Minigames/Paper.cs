/*
 * Each paper spends one attempt when it starts. It gets a one-time z push equal to the current
 * wind speed once it crosses x<0. It reports the end of its throw when it nearly stops, falls
 * below y=-5 or loses its rigidbody to PaperDetect. ended keeps the report to a single call per
 * paper.
 */
using UnityEngine;

[System.Serializable]
public class Paper : MonoBehaviour
{
    public Rigidbody r;							// Физическое тело
    bool forced;	// Разогнать вручную
    bool ended;		// Закончился бросок

    public virtual void Start()
    {
        GameCont.use.Attempt();
    }

    public virtual void Update()
    {
        if (r != null && transform.position.y > -5)
        {
            if (transform.position.x < 0 && !forced)
            {
                r.velocity = new Vector3(r.velocity.x, r.velocity.y, r.velocity.z + GameCont.use.games[0].speed);
                forced = true;
            }

            // A squared speed under 0.1 means the paper moves slower than about 0.32.
            if (r.velocity.sqrMagnitude < 0.1f && !ended)
            {
                StartCoroutine(GameCont.use.EndDropPaper());
                ended = true;
            }
        }
        else
        {
            if (!ended)
                StartCoroutine(GameCont.use.EndDropPaper());

            // Disabling the component stops all further checks for this paper.
            enabled = false;
        }
    }
}
