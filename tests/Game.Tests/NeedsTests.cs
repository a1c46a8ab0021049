/*
 * Checks how needs drain, how death and revival work, and what a save dated in the future does,
 * reading the player's need states and the saved money.
 */
using System;
using UnityEngine;
using Xunit;

// needs and death
public class NeedsTests
{
	[Fact]
	public void NeedsRunDownFasterAtWorkAndTheStateWindowShowsTimeLeft()
	{
		using var p = Play.Resumed();
		var food = Play.C.player.states[0].current;
		p.Do("wait 10");
		// Food drops about one unit a second at rest, and five times that at work.
		Assert.InRange(food - Play.C.player.states[0].current, 9.9, 10.6);
		p.Do("tap Computer");
		p.Do("wait 2");
		p.Do("click Work");
		food = Play.C.player.states[0].current;
		p.Do("wait 10");
		Assert.InRange(food - Play.C.player.states[0].current, 49, 53);
		// tapping the person shows or hides the state window
		if (!p.Do("tap Player").Contains("[food]")) p.Do("tap Player");
		string state = p.Do("click [food]");
		Assert.Contains("Food", state);
		Assert.Contains("% / Runs out in", state);
	}

	[Fact]
	public void ANeedAtZeroKillsAndThreePillsReviveForThreeDaysAndHalfTheMoney()
	{
		using var p = Play.Resumed();
		p.Do("wait 1");
		Play.C.data.nootrop = 3;
		Play.C.player.states[0].current = 0.01;
		string dead = p.Do("wait 1");
		Assert.True(Play.C.player.dead);
		Assert.Contains("Reason: Food", dead);
		Assert.Contains("Revive is not available", p.Do("click Revive"));
		p.Do("click Use pill");
		p.Do("wait 2");
		Assert.False(Play.C.player.dead);
		Assert.Equal(0, Play.C.data.nootrop);
		// Revival fills food to 259200, three days of 86400 seconds, and halves the money from 50
		// to 25.
		Assert.InRange(Play.C.player.states[0].current, 259190, 259200);
		Assert.Equal(25, Play.C.data.money);
		Assert.Contains("Revived", p.Do("screen"));
	}

	[Fact]
	public void WithoutPillsTheReviveOpensThePillsEvent()
	{
		using var p = Play.Resumed();
		p.Do("wait 1");
		Play.C.player.states[2].current = 0.01;
		Assert.Contains("Reason: Mood", p.Do("wait 1"));
		p.Do("click Revive");
		Assert.Contains("Pills", p.Do("click Use pill"));
		Assert.True(Play.C.player.dead);
	}

	[Fact]
	public void ASaveDatedAheadStartsTheTimeMachine()
	{
		var p = Play.Resumed();
		p.Quit();
		// A save dated two hours after Noon opens the time machine, and the money is 25
		// afterwards.
		var ahead = Play.Noon.AddHours(2);
		Play.SaveDate(ahead);
		using (p = new Play(false))
		{
			Assert.Contains("Time machine", p.Do("screen"));
			Assert.Equal(25, Play.C.data.money);
		}
	}
}
