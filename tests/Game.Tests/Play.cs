using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game through the host, as `dotnet run --project host` does, on a save file of its own
public class Play : IDisposable
{
	/// <summary>
	/// A single prefs file for all tests; this shared file and the static state are why tests must
	/// not run in parallel.
	/// </summary>
	public static readonly string Prefs = Path.Combine(Path.GetTempPath(), "yls-test-prefs.json");
	/// The tests' day: before the machine's date, so that no save lies ahead of the machine's clock
	public static readonly DateTime Noon = new DateTime(2026, 4, 15, 12, 0, 0);
	// the game's servers: through a proxy on this machine where nothing listens, unless a test runs the server stand-in
	static readonly string NoServer = "http://127.0.0.1:" + ClosedPort();
	public Host Host;
	public readonly List<string> Exceptions = new List<string>();
	readonly DateTime clock;
	TimeCont room;

	public Play(bool fresh = true, DateTime? clock = null, bool portrait = false)
	{
		Environment.SetEnvironmentVariable("UNITY_SEED", "7");
		// A loopback proxy set by a test is kept; anything else, or none, becomes NoServer, so no
		// test reaches a real server.
		if (!(Environment.GetEnvironmentVariable("http_proxy") ?? "").StartsWith("http://127.0.0.1:")) Environment.SetEnvironmentVariable("http_proxy", NoServer);
		PlayerPrefs.path = Prefs;
		if (fresh) File.Delete(Prefs);
		Application.logMessageReceived += Log;
		// Static, so it is reset in case an earlier game left it set.
		Logs.gameError = false;
		this.clock = clock ?? Noon;
		Host = portrait ? new Host(720, 1280) : new Host();
		// SetClock schedules itself again, so it runs on every later frame.
		Engine.Later(SetClock);
		Host.Wait(2);
	}

	// The machine's clock, as TimeCont.Awake reads it at each load of the room: the test's clock, run on by the frames
	void SetClock()
	{
		// Only a newly loaded room is set, and only once, so later frames do not reset its clock.
		if (TimeCont.use != null && !ReferenceEquals(TimeCont.use, room))
		{
			room = TimeCont.use;
			// Adding Time.time makes a reload later in a test see the clock run on.
			room.time = clock.AddSeconds(Time.time);
			room.LoadSaveDate();
		}
		Engine.Later(SetClock);
	}

	static int ClosedPort()
	{
		var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		l.Start();
		int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	void Log(string m, string stack, LogType t) { if (t == LogType.Exception) Exceptions.Add(m + "\n" + stack); }

	public static Cont C => Cont.use;
	public string Do(string command) => Host.Command(command);

	/// Clicks the last control shown with that text
	public string ClickLast(string text) => Do("click #" + (Host.Controls().FindAll(g => g.kind != "label").FindLastIndex(g => g.text == text) + 1));

	/// Starts a new game and passes the tutorial
	public static Play NewGame(DateTime? clock = null)
	{
		var p = new Play(true, clock);
		p.Do("type Alex");
		p.Do("click Next");
		p.Do("click Start");
		return p;
	}

	/// A new game, quit and started again on a day whose event has been seen
	public static Play Resumed(DateTime? clock = null, bool portrait = false)
	{
		var p = NewGame(clock);
		p.Quit();
		// The Replace only matches the 0 a new game writes; today's day of year marks its event as
		// seen.
		PlayerPrefs.SetString("pl", PlayerPrefs.GetString("pl").Replace("\"lastEventDay\":0", "\"lastEventDay\":" + p.clock.DayOfYear));
		return new Play(false, clock, portrait);
	}

	/// A new day on which only that daily event can happen; it shows within ten seconds
	public static Play WithEvent(int only, int money = 50)
	{
		var p = NewGame();
		p.Quit();
		// Play.C still holds the quit game's data, which is edited and written back as the save.
		var data = Play.C.data;
		data.cEvent = data.doorEvent = data.lastEventDay = 0;
		data.money = money;
		for (int i = 0; i < data.events.Length; i++) data.events[i] = i == only ? 0 : 5;
		PlayerPrefs.SetString("pl", JsonUtility.ToJson(data));
		p = new Play(false);
		p.Do("wait 9");
		return p;
	}

	/// A resumed game in the PC's shop, with what the test gives it first
	public static Play InTheShop(System.Action give)
	{
		var p = Resumed();
		give();
		p.Do("tap Computer");
		p.Do("wait 2");
		p.Do("click Computer");
		p.Do("click Shop");
		return p;
	}

	/// Sets the date of the save, as the game writes it
	public static void SaveDate(DateTime d) => PlayerPrefs.SetString("date", d.Year + ";" + d.DayOfYear + ";" + d.Hour + ";" + d.Minute + ";" + d.Second + ";");

	/// Quits the game (it saves)
	public void Quit()
	{
		Do("quit");
		Dispose();
	}

	/// Quits, and starts again on the same save
	public Play Restart()
	{
		Quit();
		return new Play(false, clock);
	}

	public void Dispose()
	{
		Application.logMessageReceived -= Log;
		// Any exception logged during the game fails the test; tests that expect one clear
		// Exceptions first.
		Assert.Empty(Exceptions);
	}
}
