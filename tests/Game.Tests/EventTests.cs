/*
 * Exercises daily events, door visitors, loans and the cat through Play.WithEvent, which opens the
 * game with the given event pending and, when given one, a starting balance. cEvent and doorEvent
 * hold the pending event's index plus one, and 0 when none is pending; events[i] becomes 1 once
 * event i has ended. Loan outcomes are forced by editing the loan's coof and running its timer t
 * down to 1.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// daily events and visitors, cat
public class EventTests
{
	[Fact]
	public void ADailyEventIsAnsweredWithMoneyAndAReplyAndEnded()
	{
		using var p = Play.WithEvent(7);
		Assert.Contains("You find 50 ₽ in an old jacket.", p.Do("screen"));
		Assert.Equal(8, Play.C.data.cEvent);
		Assert.Contains("Lucky day!", p.Do("click Great!"));
		p.Do("wait 3");
		// The 50 found brings the balance to 100, so the event opened with 50.
		Assert.Equal(100, Play.C.data.money);
		Assert.Equal(1, Play.C.data.events[7]);
		Assert.Equal(0, Play.C.data.cEvent);
		Assert.Equal(TimeCont.use.time.DayOfYear, Play.C.data.lastEventDay);
	}

	[Fact]
	public void ANeighbourKnocksUntilTheDoorOpensAndALoanIsRepaidWithInterest()
	{
		using var p = Play.WithEvent(0, 150);
		Assert.Contains("Someone is knocking at the door!", p.Do("screen"));
		Assert.Equal(1, Play.C.data.doorEvent);
		p.Do("click Back");
		// the knocking drains the mood a hundred times faster
		var mood = Play.C.player.states[2].current;
		Assert.Contains("[knock]", p.Do("wait 1"));
		// About 100 of the mood goes in the one second waited.
		Assert.InRange(mood - Play.C.player.states[2].current, 95, 106);
		p.Do("tap Door");
		Assert.Contains("borrow 100 ₽", p.Do("wait 3"));
		Assert.Contains("promises to return", p.Do("click Lend"));
		p.Do("wait 3");
		Assert.Equal(50, Play.C.data.money);
		Assert.Equal(1, Play.C.data.loan.num);
		// coof 100 makes the return certain, and t = 1 runs the loan out; the 100 lent comes back
		// as 150, taking the balance from 50 to 200.
		EventsCont.use.loans[0].coof = 100;
		Play.C.data.loan.t = 1;
		Assert.Contains("returned the money with interest", p.Do("wait 2"));
		p.Do("click Back");
		p.Do("tap Door");
		p.Do("wait 4");
		Assert.Equal(200, Play.C.data.money);
		Assert.Equal(0, Play.C.data.loan.num);
	}

	[Fact]
	public void ALoanIsLostByItsOdds()
	{
		using var p = Play.WithEvent(0, 200);
		p.Do("click Back");
		p.Do("tap Door");
		p.Do("wait 3");
		p.Do("click Lend");
		// A coof of -1 makes the loan fail.
		EventsCont.use.loans[0].coof = -1;
		Play.C.data.loan.t = 1;
		Assert.Contains("did not return the money", p.Do("wait 2"));
		Assert.Equal(0, Play.C.data.loan.num);
	}

	[Fact]
	public void TheSpiceAnswerEndsTheEventSoItDoesNotOpenAgain()
	{
		var p = Play.WithEvent(6);
		p.Do("click Back");
		p.Do("tap Door");
		p.Do("wait 3");
		p.Do("click Take");
		Assert.True(Play.C.data.spice);
		Assert.Equal(0, Play.C.data.cEvent);
		p = p.Restart();
		using (p)
		{
			// Ten seconds after the restart the spice seller must not appear again, since its
			// event has ended.
			p.Do("wait 10");
			Assert.DoesNotContain("Spice seller", p.Do("screen"));
		}
	}

	[Fact]
	public void TheWindowCoffeeMachineRollsAndCandyEventsDoWhatTheySay()
	{
		using (var p = Play.WithEvent(3))
		{
			p.Do("click Open the window");
			Assert.Contains("Fresh air came into the room.", p.Do("wait 1"));
			Assert.True(Play.C.data.windowOpen);
		}
		using (var p = Play.WithEvent(8))
		{
			p.Do("click Back");
			p.Do("tap Door");
			p.Do("wait 3");
			p.Do("click Take");
			Assert.True(Play.C.data.eat.s);
			Assert.Equal(2, Play.C.data.cEat);
		}
		using (var p = Play.WithEvent(15))
		{
			p.Do("click Back");
			p.Do("tap Door");
			p.Do("wait 3");
			Assert.Contains("Sweet!", p.Do("click Take"));
			Assert.Equal(1, Play.C.data.events[15]);
		}
		// The balance goes from 500 to 300, so the machine costs 200.
		var c = Play.WithEvent(13, 500);
		using (c)
		{
			c.Do("click Back");
			c.Do("tap Door");
			c.Do("wait 3");
			c.Do("click Buy");
			c.Do("wait 5");
			Assert.True(Play.C.data.coffeeMachine);
			Assert.True(Play.C.specialObjects[2].activeInHierarchy);
			Assert.Equal(300, Play.C.data.money);
			Assert.Equal(0, Play.C.data.cEvent);
		}
	}

	[Fact]
	public void WhenEveryEventHasEndedTheCycleStartsAgain()
	{
		var p = Play.NewGame();
		p.Quit();
		var data = Play.C.data;
		// The save is edited between runs, with no pending event and every event ended, and
		// written back as JSON under pl for the next Play to load.
		data.cEvent = data.doorEvent = data.lastEventDay = 0;
		for (int i = 0; i < data.events.Length; i++) data.events[i] = 1;
		PlayerPrefs.SetString("pl", JsonUtility.ToJson(data));
		using (p = new Play(false))
		{
			p.Do("wait 10");
			// After the reset, event 7 is open again while event 6, the spice event answered
			// above, stays ended.
			Assert.Equal(0, Play.C.data.events[7]);
			Assert.Equal(1, Play.C.data.events[6]);
		}
	}

	[Fact]
	public void AnAdoptedCatIsNamedWandersAndPlays()
	{
		var p = Play.Resumed();
		Assert.False(Play.C.catObject.gameObject.activeInHierarchy);
		// The purchase of product 5 is delivered directly, as a store callback would deliver it,
		// and adopts the cat.
		Purchaser.use.ProcessPurchase(new PurchaseEventArgs(Purchaser.use.products[5].product));
		Assert.Contains("A cat now lives with you!", p.Do("wait 2"));
		Assert.True(Play.C.data.cat);
		Assert.True(Play.C.catObject.gameObject.activeInHierarchy);
		p.Do("click Back");
		Vector3 at = Play.C.catObject.transform.position;
		p.Do("wait 5");
		Assert.NotEqual(at, Play.C.catObject.transform.position);
		p.Do("tap Cat");
		Assert.Contains("[Caress]", p.Do("wait 1"));
		p.Do("click Name");
		p.Do("type Murka");
		p.Do("click OK");
		Assert.Equal("Murka", Play.C.data.catName);
		p.Do("tap Cat");
		p.Do("click Play");
		p.Do("wait 5");
		// Playing with the cat sets action 5 and a mood coof of -16; a walk resets them to 0 and
		// 1.
		Assert.Equal(5, Play.C.player.cAction2);
		Assert.Equal(-16, Play.C.player.states[2].coof);
		p.Do("tap Floor 2 0 -6");
		Assert.Equal(0, Play.C.player.cAction2);
		Assert.Equal(1, Play.C.player.states[2].coof);
		// Restart reloads the save, and the cat's name survives it.
		using var again = p.Restart();
		Assert.Equal("Murka", Play.C.data.catName);
	}
}
