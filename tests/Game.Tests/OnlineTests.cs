/*
 * Runs the account, weather and error-report paths against a local Server, with http_proxy
 * pointing the game's web traffic at it. xUnit builds a new instance for every test, so each test
 * gets its own server from the constructor, and Dispose clears the variable and stops the server.
 * Account state is read from the sync PlayerPrefs string, split on semicolons into user name,
 * password and save number.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// account sync, weather, error reports: the server stand-in on a free port, reached through http_proxy
public class OnlineTests : IDisposable
{
	readonly Server server = new Server(0, "London");

	public OnlineTests()
	{
		// A background thread cannot keep the test process alive while the server waits for
		// requests.
		new Thread(server.Run) { IsBackground = true }.Start();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("http_proxy", null);
		server.Stop();
	}

	static string[] Sync => PlayerPrefs.GetString("sync").Split(';');

	[Fact]
	public void RegisterLogInFromAFreshSaveChangeThePasswordAndLogOut()
	{
		var p = Play.Resumed();
		Play.C.data.money = 1234;
		p.Do("click Menu");
		p.Do("click Settings");
		p.Do("click Account");
		p.Do("click Register");
		p.Do("type alex");
		Assert.Contains("You are logged in as alex.", p.Do("click OK"));
		p.Do("wait 2");
		string pass = Sync[1];
		// Registering generates a six-character password.
		Assert.Equal(6, pass.Length);
		p.Do("quit");
		Assert.Equal("1", Sync[2]);
		p.Dispose();

		p = Play.Resumed();
		// A second Resumed starts from a fresh save with 50, so the 1234 below can only come from
		// the account.
		Assert.Equal(50, Play.C.data.money);
		p.Do("click Menu");
		p.Do("click Settings");
		p.Do("click Account");
		p.Do("click Log in");
		p.Do("click #4");
		p.Do("type alex");
		p.Do("click #3");
		p.Do("type " + pass);
		p.Do("click OK");
		p.Do("wait 3");
		Assert.Equal(1234, Play.C.data.money);
		Assert.Equal("alex", Sync[0]);

		p.Do("click Menu");
		p.Do("click Settings");
		p.Do("click Account");
		Assert.Contains("<" + pass + ">", p.Do("click Change password"));
		p.Do("type 424242");
		Assert.Contains("You are logged in as alex.", p.Do("click OK"));
		Play.C.Save();
		Assert.Equal("424242", Sync[1]);
		p.Do("click OK");
		p.Do("click Account");
		p.Do("click Log out");
		Assert.False(PlayerPrefs.HasKey("sync"));
		p.Dispose();
	}

	[Fact]
	public void TheLoadingSceneFetchesANewerSaveFromTheAccount()
	{
		var p = Play.Resumed();
		p.Do("click Menu");
		p.Do("click Settings");
		p.Do("click Account");
		p.Do("click Register");
		p.Do("type bob");
		p.Do("click OK");
		p.Do("wait 2");
		Play.C.data.money = 999;
		// The ampersand must survive the round trip through the account.
		Play.C.data.name = "Tom & Jerry";
		Play.C.StartCoroutine(Play.C.Sync(0));
		p.Do("wait 1");
		// this device plays on without syncing, and its save number falls behind the account's
		Play.C.data.money = 5;
		p.Quit();
		// Save number 1 puts this device behind the account, so loading should take the account's
		// save.
		PlayerPrefs.SetString("sync", Sync[0] + ";" + Sync[1] + ";1;");
		using (p = new Play(false))
		{
			Assert.Equal(999, Play.C.data.money);
			Assert.Equal("Tom & Jerry", Play.C.data.name);
		}
		// no save number yet: the account's save is fetched too
		PlayerPrefs.SetString("pl", PlayerPrefs.GetString("pl").Replace("\"money\":999", "\"money\":5"));
		PlayerPrefs.SetString("sync", Sync[0] + ";" + Sync[1] + ";;");
		using (p = new Play(false))
			Assert.Equal(999, Play.C.data.money);
		// a server that answers a short text that is no number: the room opens all the same
		var busy = new TcpListener(IPAddress.Loopback, 0);
		busy.Start();
		new Thread(() => Answer(busy, "busy")) { IsBackground = true }.Start();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)busy.LocalEndpoint).Port);
		using (p = new Play(false))
			Assert.NotNull(GameObject.Find("Room"));
		busy.Stop();
	}

	/// <summary>
	/// Each connection gets one read of the request and the same 200 reply, whose Content-Length
	/// counts the ASCII text's bytes; the loop ends when Stop makes AcceptTcpClient throw
	/// SocketException.
	/// </summary>
	static void Answer(TcpListener l, string text)
	{
		try
		{
			while (true)
				using (var client = l.AcceptTcpClient())
				{
					var s = client.GetStream();
					s.Read(new byte[8192]);
					s.Write(System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + text.Length + "\r\nConnection: close\r\n\r\n" + text));
				}
		}
		catch (SocketException) { }
	}

	[Fact]
	public void TheCitysWeatherShowsCloudsAndDimsTheDay()
	{
		var noon = Play.Noon;
		var p = Play.Resumed(noon);
		Assert.Equal("London", PlayerPrefs.GetString("city"));
		p.Quit();
		using (p = new Play(false, noon))
		{
			// For London the server reports rain, which turns the clouds on and scales the day
			// light to 0.6; an unknown city gives clear weather and full intensity.
			Assert.Equal("Rain", Play.C.cWeather.name);
			Assert.True(Play.C.cloud.gameObject.activeInHierarchy);
			Assert.Equal("rainDay", Play.C.cloud.material.mainTexture.name);
			Assert.Equal(0.6f, Play.C.times[0].intensity[0].y, 3);
			p.Do("click Menu");
			p.Do("click Settings");
			p.Do("click More");
			Assert.Contains("Type the city", p.Do("click Weather city"));
			p.Do("type Nowhere");
			p.Do("click OK");
			p.Do("wait 2");
			Assert.Equal("Clear", Play.C.cWeather.name);
			Assert.False(Play.C.cloud.gameObject.activeInHierarchy);
			Assert.Equal(1, Play.C.times[0].intensity[0].y, 3);
		}
	}

	[Fact]
	public void AnErrorStopsSavingIsReportedAndTakesAComment()
	{
		using var p = Play.Resumed();
		// An empty hands array raises the error this test expects.
		UnityEngine.GameObject.Find("Clock").GetComponent<clock>().obj = new UnityEngine.GameObject[0];
		string report = p.Do("wait 1");
		Assert.True(Logs.gameError);
		Assert.Contains("Something went wrong", report);
		string name = PlayerPrefs.GetString("pl");
		Play.C.data.name = "Changed";
		Play.C.Save();
		// The stored save is unchanged after the error, even though Save was called.
		Assert.Equal(name, PlayerPrefs.GetString("pl"));
		p.Do("click Add comment");
		p.Do("type The clock broke");
		Assert.Contains("[Sent]", p.Do("click Send"));
		var log = new List<string>();
		Application.LogCallback keep = (m, s, t) => log.Add(m);
		Application.logMessageReceived += keep;
		// A BugTracker with bugNum 1 is expected to log the sent comment, which is caught here
		// through Unity's log callback.
		var tracker = new GameObject("Tracker").AddComponent<BugTracker>();
		tracker.bugNum = 1;
		p.Do("wait 1");
		Application.logMessageReceived -= keep;
		Assert.Contains("The clock broke", log);
		// The deliberate exceptions are cleared from p.Exceptions before p is disposed.
		p.Exceptions.Clear();
	}

	[Fact]
	public void AnAnsweredErrorShowsTheDevelopersAnswerAndAnIgnoredOneNothing()
	{
		using (var p = Play.Resumed())
		{
			Play.C.data.shop[0].cUse = 9;
			p.Do("wait 1");
			Assert.Contains("Thanks! Pillow timers are fixed", p.Do("click Developer's answer"));
			p.Exceptions.Clear();
		}
		using (var p = Play.Resumed())
		{
			// An error from a missing light object is not flagged as a game error, and no report
			// opens.
			Play.C.lTurn.lightObj = null;
			p.Do("tap Lamp");
			Assert.True(Logs.gameError == false);
			Assert.DoesNotContain("Something went wrong", p.Do("wait 1"));
			p.Exceptions.Clear();
		}
	}
}
