/*
 * Covers the game's life cycle: the tutorial of a new game, saving on quit and on pause, loading
 * on the next start or resume, time passed while away, and walking and using the PC. Each test
 * builds its own Play, so the save file decides what the start sees.
 */
using System;
using UnityEngine;
using Xunit;

// start, save and resume, walk and act
public class StartTests
{
	[Fact]
	public void NewGameShowsTheTutorialTakesTheNameAndGivesMoneyAndAPill()
	{
		using var p = new Play();
		string screen = p.Do("screen");
		Assert.Contains("Welcome!", screen);
		Assert.Contains("<>", screen);
		p.Do("type Alex");
		Assert.Contains("Needs", p.Do("click Next"));
		p.Do("click Start");
		Assert.Equal("Alex", Play.C.data.name);
		Assert.Equal(50, Play.C.data.money);
		Assert.Equal(1, Play.C.data.nootrop);
		Assert.Contains("50 ₽", p.Do("screen"));
	}

	[Fact]
	public void QuittingSavesAndTheNextStartLoadsTheSave()
	{
		var p = Play.NewGame();
		Play.C.data.money = 77;
		// Restart quits, which saves, and starts a new Play that keeps the save.
		p = p.Restart();
		using (p)
		{
			Assert.True(Play.C.loaded);
			Assert.Equal("Alex", Play.C.data.name);
			Assert.Equal(77, Play.C.data.money);
			Assert.DoesNotContain("Welcome!", p.Do("screen"));
		}
	}

	[Fact]
	public void PausingSavesAndResumingLoadsTheSave()
	{
		using var p = Play.NewGame();
		Play.C.data.money = 88;
		p.Do("pause");
		// Pausing alone writes the save as JSON under "pl".
		Assert.Contains("\"money\":88", PlayerPrefs.GetString("pl"));
		var before = Play.C;
		p.Do("resume");
		p.Do("wait 2");
		// Resuming builds a new Cont from the save instead of keeping the old one.
		Assert.NotSame(before, Play.C);
		Assert.True(Play.C.loaded);
		Assert.Equal(88, Play.C.data.money);
	}

	[Fact]
	public void TimeAwayRunsTheNeedsDownAndPaysTheWork()
	{
		var p = Play.NewGame();
		p.Quit();
		// the save says the person was working three hours ago
		string save = PlayerPrefs.GetString("pl").Replace("\"action\":0", "\"action\":1");
		PlayerPrefs.SetString("pl", save);
		var food = Play.C.data.states[0];
		var before = Play.Noon.AddHours(-3);
		Play.SaveDate(before);
		using (p = new Play(false))
		{
			// Three hours is 10800 seconds; the range allows for the seconds the start takes.
			Assert.InRange(TimeCont.use.diffInSeconds, 10790, 10810);
			// at work needs run down five times faster on the first PC
			Assert.InRange(Play.C.player.states[0].current, food - 5 * 10810, food - 5 * 10790);
			// Work pays one rouble each 30 seconds, so 10800 / 30 = 360 on top of the starting 50.
			Assert.InRange(Play.C.data.money, 50 + 359, 50 + 361);
		}
	}

	[Fact]
	public void TappingTheFloorWalksThereAndThePCOpensItsMenuWithHelp()
	{
		using var p = Play.Resumed();
		p.Do("tap Floor 2 0 -6");
		p.Do("wait 2");
		Assert.Equal(2, Play.C.player.transform.position.x, 1);
		Assert.Equal(-6, Play.C.player.transform.position.z, 1);
		p.Do("tap Computer");
		string menu = p.Do("wait 2");
		Assert.Equal(2, Play.C.player.cAction);
		Assert.Contains("Table:", menu);
		Assert.Contains("[Work]", menu);
		Assert.Contains("Internet", p.Do("click Computer"));
		// Leaving out the +1 that ClickLast adds clicks the control listed just before Work, and
		// that click shows the help text.
		string help = p.Do("click #" + p.Host.Controls().FindAll(g => g.kind != "label").FindIndex(g => g.text == "Work"));
		Assert.Contains("You earn 1 ₽ every 30 seconds", help);
	}
}
