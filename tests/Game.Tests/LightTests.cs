/*
 * Checks that day or night follows the clock and the season, that the lamps, night vision and
 * curtain change what sleepStat allows, and that the clock hands match the time Play.Resumed
 * starts from.
 */
using System;
using Xunit;

// light and day, clock
public class LightTests
{
	[Fact]
	public void DayOrNightFollowsTheClockAndTheSeason()
	{
		// At 21:00 it is still day in late June (cTime 0) but night in late December (cTime 1).
		using (var p = Play.Resumed(new DateTime(2026, 6, 21, 21, 0, 0)))
			Assert.Equal(0, Play.C.cTime);
		using (var p = Play.Resumed(new DateTime(2025, 12, 22, 21, 0, 0)))
		{
			Assert.Equal(1, Play.C.cTime);
			// the change to day turns the ceiling lamp off, to night on
			Play.C.ChangeDay();
			p.Do("wait 1");
			Assert.Equal(0, Play.C.cTime);
			Assert.False(Play.C.data.lamp);
			Play.C.ChangeDay();
			p.Do("wait 1");
			Assert.True(Play.C.data.lamp);
			Assert.True(Play.C.lTurn.lightObj.activeInHierarchy);
		}
	}

	[Fact]
	public void TheLampsAndNightVisionSwitchAtNight()
	{
		// the new game began at night: the ceiling lamp is on
		using var p = Play.Resumed(new DateTime(2025, 12, 22, 23, 0, 0));
		Assert.True(Play.C.data.lamp);
		p.Do("tap Lamp");
		Assert.False(Play.C.data.lamp);
		Assert.True(Play.C.sleepStat);
		p.Do("click Night vision");
		Assert.True(((UnityEngine.MonoBehaviour)Play.C.nightVision).enabled);
		p.Do("tap Lamp");
		Assert.True(Play.C.data.lamp);
		Assert.False(Play.C.sleepStat);
		p.Do("tap Lamp");
		p.Do("tap Computer");
		p.Do("wait 2");
		// ClickLast presses the last button labelled Lamp; a second press turns lampStat[1] back
		// off.
		p.ClickLast("Lamp");
		Assert.True(Play.C.data.lampStat[1]);
		Assert.False(Play.C.sleepStat);
		p.Do("tap Computer");
		p.ClickLast("Lamp");
		Assert.False(Play.C.data.lampStat[1]);
	}

	[Fact]
	public void TheCurtainOpensAndSleepIsPossibleOnlyInTheDark()
	{
		using var p = Play.Resumed(new DateTime(2026, 6, 21, 12, 0, 0));
		Assert.True(Play.C.sleepStat);
		p.Do("tap Window");
		p.Do("wait 1");
		Assert.True(Play.C.data.windowOpen);
		Assert.False(Play.C.sleepStat);
		Assert.Equal(0.15f, UnityEngine.GameObject.Find("/Room/Window").GetComponent<window>().curtain.localScale.x, 2);
	}

	[Fact]
	public void TheClockHandsShowTheTimeAndATapTellsIt()
	{
		using var p = Play.Resumed(new DateTime(2026, 3, 1, 9, 5, 7));
		var hands = UnityEngine.GameObject.Find("Clock").GetComponent<clock>().obj;
		// The hour hand turns one degree per 120 seconds, plus 90: 9:05:09 is 32709 s, and 272.6 +
		// 90 = 362.6 wraps to 2.6; precision 0 compares whole degrees.
		Assert.Equal(((9 * 3600 + 5 * 60 + 9) / 120f + 90) % 360, hands[0].transform.eulerAngles.z, 0);
		Assert.Contains("Time: 09:05:", p.Do("tap Clock"));
	}
}
