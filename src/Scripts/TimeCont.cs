/*
 * Runs a clock that starts at the device time and adds one second per second of frame time. It
 * saves the clock to PlayerPrefs as year;dayOfYear;hour;minute;second and, at startup, reads it
 * back to get the seconds passed since then. A backward jump of over an hour calls the
 * controller's TimeMachine.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class TimeCont : MonoBehaviour
{
    public DateTime oldTime;

    public string oldTimeText;

    public DateTime time;

    public string timeText;

    public int diffInSeconds;

    [NonSerialized]
    public static TimeCont use;

    public float timer;

    public virtual void Awake()
    {
        use = this;
        time = System.DateTime.Now;
        LoadSaveDate();
    }

    public virtual void Update()
    {
        timer += Time.deltaTime;
        if (!(timer < 1))
        {
            timer = 0;
            // Resets timer to 0 rather than subtracting 1, so the spare fraction of each second is
            // dropped.
            time = time.AddSeconds(1d);
            timeText = time.ToString();
        }
    }

    public virtual void LoadSaveDate()
    {
        if (PlayerPrefs.HasKey("date"))
        {
            int[] numArray = new int[5];
            string[] strArray = PlayerPrefs.GetString("date").Split(';');
            // SaveDate ends with ';', so Split gives six parts; the values are parsed only when
            // there are exactly six.
            for (int i = 0; i < numArray.Length && strArray.Length - 1 == numArray.Length; i++)
            {
                numArray[i] = Convert.ToInt32(strArray[i]);
            }
            // Rebuilds the date from January 1 plus dayOfYear - 1 days; for example, day 32
            // becomes February 1.
            oldTime = new System.DateTime(numArray[0], 1, 1, numArray[2], numArray[3], numArray[4]).AddDays(numArray[1] - 1d);
            oldTimeText = oldTime.ToString();
            StartCoroutine_Auto(DateDiff());
        }
    }

    public virtual void SaveDate()
    {
        string saveDateString = time.Year + ";" + time.DayOfYear + ";" + time.Hour + ";" + time.Minute + ";" + time.Second + ";";
        PlayerPrefs.SetString("date", saveDateString);
    }

    public virtual IEnumerator DateDiff()
    {
        diffInSeconds = (int)time.Subtract(oldTime).TotalSeconds;
        if (diffInSeconds < 0)
        {
            UnityEngine.Debug.Log("Time Error: " + diffInSeconds);
            // A backward shift of up to an hour is only zeroed; anything larger waits a frame for
            // the controller and then calls TimeMachine.
            if (diffInSeconds < -3600)
            {
                diffInSeconds = 0;
                yield return new WaitForEndOfFrame();
                Cont.use.TimeMachine();
            }
            diffInSeconds = 0;
        }
        yield break;
    }
}
