/*
 * Covers the counting balance, the daily login gift, the cash desk button, the shop's hidden cheat
 * sheet and the pills. Where a test needs another day, the save is edited between runs.
 */
using System;
using UnityEngine;
using Xunit;

// money, pills
public class MoneyTests
{
	[Fact]
	public void TheBalanceCountsToItsNewValue()
	{
		using var p = Play.Resumed();
		// Purchase(-200) adds 200: the stored money moves from 50 in steps of 25, showing 75 at
		// once and 100 after one Host.Step, and reaches 250 by the end.
		Play.C.Purchase(-200);
		Assert.Equal(75, Play.C.data.money);
		p.Host.Wait(Host.Step);
		Assert.Equal(100, Play.C.data.money);
		p.Do("wait 3");
		Assert.Equal(250, Play.C.data.money);
	}

	[Fact]
	public void LoggingInTheNextDayGivesTheDailyGiftAndAPillEveryThirdDay()
	{
		var p = Play.Resumed();
		p.Quit();
		var yesterday = Play.Noon.AddDays(-1);
		Play.SaveDate(yesterday);
		// Text replacement raises the gift counter in the JSON save from 0 to 2, so this login
		// gives gift 3, which carries a pill.
		PlayerPrefs.SetString("pl", PlayerPrefs.GetString("pl").Replace("\"giftNum\":0", "\"giftNum\":2"));
		using (p = new Play(false))
		{
			string gift = p.Do("screen");
			Assert.Contains("Daily gift: 3", gift);
			Assert.Contains("+1 pill", gift);
			Assert.Equal(2, Play.C.data.nootrop);
			p.Do("wait 3");
			Assert.Equal(150, Play.C.data.money);
		}
	}

	[Fact]
	public void TheCashButtonOpensTheCashDesk()
	{
		using var p = Play.Resumed();
		p.Do("wait 1");
		Assert.Contains("Need money?", p.Do("click #1"));
	}

	[Fact]
	public void TheShopsHiddenTabsOpenTheCheatSheet()
	{
		using var p = Play.Resumed();
		p.Do("tap Computer");
		p.Do("wait 2");
		p.Do("click Computer");
		p.Do("click Shop");
		foreach (char t in "PPOPPOPOPOO") p.Do(t == 'P' ? "click Purchased" : "click Ordered");
		Assert.Contains("Cheats:", p.Do("screen"));
		p.Do("click Money +500");
		Assert.Equal(550, Play.C.data.money);
		int day = TimeCont.use.time.DayOfYear;
		p.Do("click Next day");
		p.Do("wait 3");
		Assert.True(Play.C.loaded);
		Assert.Contains("Daily gift", p.Do("screen"));
		// Next day reloads the room with a gift but leaves the clock's day unchanged.
		Assert.Equal(day, TimeCont.use.time.DayOfYear);
	}

	[Fact]
	public void APillDoublesThePaceForADayOnlyOnceAndOnlyWithPills()
	{
		using var p = Play.Resumed();
		p.Do("tap Computer");
		p.Do("wait 2");
		p.Do("click Work");
		p.Do("click X1");
		p.Do("click Pills");
		Assert.Contains("Time runs twice as fast for you.", p.Do("click Use"));
		Assert.Equal(0, Play.C.data.nootrop);
		// About 86400 seconds, one day.
		Assert.InRange(Play.C.data.speedTime, 86390, 86400);
		p.Do("click Back");
		p.Do("click X2");
		Assert.Contains("Remaining: 23 hours, 59 minutes.", p.Do("screen"));
		p.Do("click Back");
		Play.C.UseNootrop();
		Assert.Contains("You are already sped up.", p.Do("wait 1"));
		Play.C.data.speedTime = 0;
		Play.C.UseNootrop();
		Assert.Contains("You have no pills.", p.Do("wait 1"));
	}
}
