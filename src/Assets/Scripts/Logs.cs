/*
 * Catches exceptions from Unity's log callback, keeps a deduplicated list of them in the
 * fixed-size errors array, and once per error episode sends them with the serialized save data to
 * a report server. The server's reply decides the follow-up dialog built through Cont: a button to
 * add comments, a developer answer, or a failure message. A reply marked ignorebug skips the
 * dialog and resets the state. OnGUI draws the comment field while addComments is set,
 * SendComments posts that text under the report ID, and ResetBug clears the flags so the next
 * exception starts a new report.
 */
using System;
using System.Collections;
using UnityEngine;
 
[Serializable]
public class Logs : MonoBehaviour
{
	[NonSerialized]
	public static bool gameError;
	[NonSerialized]
	public static Logs use;
	public Error[] errors;
	int cError;
	public Cont c;
	bool reported;
	string server = "http://reports.example/simulator/report/";
	bool addComments;
	string comments = string.Empty;
	ChildEvent[] buttons;
	string errorReport;
	int reportID;
	bool ignorebug;
	string devanswer;

    public virtual void OnEnable()
    {
		// Subscribing here and unsubscribing in OnDisable keeps one handler per enabled instance,
		// and the static use points at the last instance enabled.
		Application.logMessageReceived += HandleLog; use = this;
	} 
	public virtual void OnDisable() { Application.logMessageReceived -= HandleLog; } 

    public virtual void HandleLog(string logString, string stackTrace, LogType logType)
    {
        // Only exceptions that carry a stack trace are recorded; errors, warnings and plain
        // messages pass through.
        if (logType == LogType.Exception && stackTrace != string.Empty)
        {
			bool find = false;
			gameError = true;
			if (c == null) c = Cont.use;
			// Once errors is full, new exceptions are not stored but can still start a report if
			// none is pending.
			if (cError < errors.Length)
			{
				// An entry is a duplicate when both its message and its stack match one of the
				// cError slots already filled.
				for (int i = 0; i < errors.Length && i < cError; i++)
					if (errors[i].name == logString && errors[i].stack == stackTrace) find = true;

				if (!find)
				{
					errors[cError].name = logString;
					errors[cError].stack = stackTrace;
					cError++;
				}
			}
			// reported stays true until ResetBug, so a burst of exceptions yields a single report.
			if (!reported) StartCoroutine(BugReport());
		}
	}
	public virtual IEnumerator BugReport()
	{
		reported = true;
		// The short wait lets exceptions raised just after the first one join the same report.
		yield return new WaitForSeconds(0.3f);
		string saves = null;
		MainError reportErrors = new MainError();
        reportErrors.version = Application.version;
        reportErrors.errors = new Error[cError];

        for (int i = 0; i < cError; i++) 
        { 
            errors[i].name = DeleteCh(errors[i].name); 
            errors[i].stack = DeleteCh(errors[i].stack);
            reportErrors.errors[i] = errors[i];
        }

        if (c != null) saves = JsonUtility.ToJson(c.data);

        errorReport = JsonUtility.ToJson(reportErrors);
        Debug.Log(errorReport);

        string url = string.Format(server + "reg.php?log={0}&save={1}&l={2}", System.Uri.EscapeDataString(errorReport), System.Uri.EscapeDataString(saves), System.Uri.EscapeDataString(Localization.use.saveName)); //adresa
		WWW www = new WWW(url);
		yield return www;

		if (c != null)
		{
			Debug.Log(www.text);
			buttons = new ChildEvent[2];
			buttons[0] = c.CreateButton(string.Empty, 0, string.Empty, 0);
			buttons[1] = c.CreateButton(string.Empty, 92, "Quit", 0);
			c.bigOptionButton = true; c.blockButton = true;
			if (string.IsNullOrEmpty(www.error) && www.text != "reporterror")
			{
				// Reply fields are t[0] the report ID, t[1] "ignorebug" to skip the dialog, and
				// t[2] a developer answer or empty; for example "42;;" sets reportID 42 and offers
				// the comment button.
				string[] t = www.text.Split(';');
				string dt = null;
				for (var d = 0; d < t.Length; d++)  dt = dt + d + ": " + t[d] + "\n";
				Debug.Log(dt);
				if (t[0].Length > 0) reportID = Convert.ToInt32(t[0]);
				ignorebug = (t[1] == "ignorebug");
				if (t[2] == string.Empty)
				{ 
					buttons[0].nameNum = 0;
					buttons[0].name = Localization.GetText(300) + c.Space() + Localization.GetText(305);
					buttons[0].message = "AddComments";
				}
				else
				{
					devanswer = t[2];
					buttons[0].message = "OpenDevCom";
					buttons[0].nameNum = 306;
				}
			}
			else buttons[0].nameNum = 301;

			if (!ignorebug) //not banned
			{
				c.EventStart(15);
				c.SetOption(buttons);
			}
			else ResetBug();
		} 
	}

	public virtual string DeleteCh(string v)
	{
		string result = null;
		// Strips single and double quotes by concatenation, so an input made only of quotes, or an
		// empty one, returns null.
		for (int i = 0; i < v.Length; i++) if (v[i] != '\'' && v[i] != '"') result += v[i];
		return result;
	}

	public virtual void AddComments()// add comment to bug report
	{
		addComments = true;
		c.SetEventOption(8, false);
        buttons[0].nameNum = 302;
        c.helpText[1] = Localization.GetText(311) + reportID + "\n" + Localization.GetText(304);
		buttons[0].message = "SendComments";
		c.SetOption(buttons);
	}

	public virtual IEnumerator SendComments()//send comment to serwer
	{
        // Comments of zero or one character are not sent.
        if (comments.Length > 1)
        {
            string url = string.Format(server + "addComments.php?id={0}&comments={1}", reportID, System.Uri.EscapeDataString(comments));
            buttons[0].nameNum = 299;
            buttons[0].message = string.Empty;
            c.SetOption(buttons);
            WWW www = new WWW(url);
            yield return www;
            if (string.IsNullOrEmpty(www.error) && www.text != "commentserror") buttons[0].nameNum = 303;
            else buttons[0].nameNum = 301;
            c.SetOption(buttons);
        }
	}

	public virtual void OpenDevCom()//show dev answer
	{
		// Reuses AddComments to show the field and button, then replaces the help text with the
		// developer answer.
		AddComments();
		c.SetEventOption(8, false);
        c.helpText[1] = Localization.GetText(311) + reportID + "\n" + Localization.GetText(308) + "\n" + devanswer;
		c.SetOption(buttons);
	}

	public virtual void ResetBug()
	{
		gameError = false; reported = false; addComments = false; ignorebug = false;
	}

	public virtual void OnGUI()//show input field for comments
	{
		if (addComments && c != null)
		{
			// The field is scaled by Cont.guiX, is 3 by 1 guiX units centred on screen, and is
			// limited to 240 characters.
			c.skin.textField.fontSize = (int)(23 * Cont.guiX / 100);
			GUI.skin = c.skin;
			GUI.depth = -1;
			comments = GUI.TextField(new Rect(Screen.width / 2 - Cont.guiX * 1.5f, Screen.height / 2 - Cont.guiX * 0.25f, Cont.guiX * 3, Cont.guiX), comments, 240);
		}
	}
}
