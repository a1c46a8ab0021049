/*
 * Runs the game headless from text commands. The constructor sets the screen size and the fixed
 * frame length, resets the engine, registers the scenes and loads scene 0. Command splits a line
 * into a verb and its argument and turns that into engine input. It then runs simulated frames for
 * a settle time, one more frame, and returns Show. Show and Find number the non-label controls the
 * same way, so "#2" in a click names the second control that Show printed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

// The Unity player's part: loads scene 0, runs frames at a fixed step, passes input, shows what OnGUI drew
public class Host
{
	/// <summary>
	/// Seconds of game time per simulated frame, so Wait(0.5f) runs ten frames.
	/// </summary>
	public const float Step = 0.05f;
	/// <summary>
	/// Game time given after each input before the screen is read, so that walks, animations and
	/// GUI changes can finish.
	/// </summary>
	const float Settle = 0.5f;

	public Host(int width = 1280, int height = 720)
	{
		UnityEngine.Screen.width = width;
		UnityEngine.Screen.height = height;
		Engine.Step = Step;
		Engine.Reset();
		Scenes.Register();
		Engine.LoadScene(0);
	}

	public bool Quit => Engine.Quitting;

	public void Wait(float seconds)
	{
		// The 1e-4 margin keeps float drift in t from adding an eleventh frame to a 0.5 s wait.
		// The loop also stops as soon as the engine starts quitting.
		for (float t = 0; t < seconds - 1e-4f && !Engine.Quitting; t += Step) Engine.Frame();
	}

	// The controls of the last frame: numbered buttons and fields, labels between them
	public List<GUIRecord> Controls() => Engine.Screen.Where(g => g.kind != "image" && (g.kind != "label" || g.text.Trim() != "")).ToList();

	public string Show()
	{
		var sb = new StringBuilder();
		int n = 0;
		foreach (var g in Controls())
		{
			// Newlines are flattened so each control stays on one output line.
			string text = g.text.Replace("\n", " / ");
			if (g.kind == "label") sb.AppendLine("     " + text);
			else sb.AppendLine(("#" + ++n).PadRight(4) + (g.kind == "field" ? " <" + text + ">" : " [" + text + "]"));
		}
		return sb.ToString();
	}

	GUIRecord Find(string what)
	{
		var inputs = Controls().Where(g => g.kind != "label").ToList();
		// "#N" is 1-based over the same list that Show numbers, and a number out of range gives
		// null. Any other text prefers an exact match, then a case-insensitive substring match.
		if (what.StartsWith("#") && int.TryParse(what.Substring(1), out int n)) return n >= 1 && n <= inputs.Count ? inputs[n - 1] : null;
		return inputs.FirstOrDefault(g => g.text == what) ?? inputs.FirstOrDefault(g => g.text.Contains(what, StringComparison.OrdinalIgnoreCase));
	}

	/// Runs one command line; the answer is the screen after it, or why it failed.
	public string Command(string line)
	{
		// Only the first space splits the verb from the rest. Every word of the rest is parsed as
		// an invariant-culture number, or NaN. For "tap Bed 1 2 3", nums is [NaN, 1, 2, 3], so
		// nums[1..3] are the point. For "hold Bed 3", nums is [NaN, 3] and nums[1] is the time.
		string[] w = line.Trim().Split(' ', 2);
		string arg = w.Length > 1 ? w[1].Trim() : "";
		float[] nums = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(x => float.TryParse(x, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : float.NaN).ToArray();
		switch (w[0])
		{
			case "screen": break;
			case "click":
				var g = Find(arg);
				if (g == null) return "no control " + arg + "\n";
				Engine.Click(g);
				Wait(Settle);
				break;
			case "type":
				Engine.Type(arg);
				Wait(Settle);
				break;
			case "tap":
			case "hold":
				string[] a = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (a.Length == 0) return w[0] + (w[0] == "hold" ? " NAME SECONDS\n" : " NAME [X Y Z]\n");
				var obj = GameObject.Find(a[0]);
				var col = obj?.GetComponent<Collider>();
				if (col == null) return "nothing to " + w[0] + ": " + a[0] + "\n";
				if (w[0] == "hold" && nums.Length != 2) return "hold NAME SECONDS\n";
				Vector3? point = null;
				// A point is given only with exactly four words. Otherwise the object's own
				// position is pressed.
				if (a.Length == 4) point = new Vector3(nums[1], nums[2], nums[3]);
				Vector3 at = Camera.main.WorldToScreenPoint(point ?? obj.transform.position);
				Engine.Press(col, point, at);
				// a long press: the pointer stays down there
				for (float t = 0; w[0] == "hold" && t < nums[1]; t += 0.5f) { Engine.Drag(at, at); Wait(0.5f); }
				Wait(Settle);
				break;
			case "touch":
				if (nums.Length != 2) return "touch X Y\n";
				Engine.Press(null, null, new Vector3(nums[0], nums[1], 0));
				Wait(Settle);
				break;
			case "drag":
				if (nums.Length != 4) return "drag X1 Y1 X2 Y2\n";
				Engine.Drag(new Vector3(nums[0], nums[1], 0), new Vector3(nums[2], nums[3], 0));
				// A drag gets an extra half second beyond the settle time.
				Wait(Settle + 0.5f);
				break;
			case "key":
				Engine.Escape();
				Wait(Settle);
				break;
			case "wait":
				Wait(nums.Length == 1 ? nums[0] : 1);
				break;
			case "pause": Engine.Pause(true); Wait(Step); break;
			case "resume": Engine.Pause(false); Wait(Settle); break;
			case "quit": Engine.Quit(); return "";
			default: return "commands: screen, click TEXT|#N, type TEXT, tap NAME [X Y Z], hold NAME SECONDS, touch X Y, drag X1 Y1 X2 Y2, key escape, wait SECONDS, pause, resume, quit\n";
		}
		// One more frame makes Engine.Screen hold what OnGUI drew for the state after the command.
		Engine.Frame();
		return Show();
	}
}
