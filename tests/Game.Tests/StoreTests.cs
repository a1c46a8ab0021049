/*
 * Exercises the store, the coffee ad and the notifications on quit. Purchases are sent straight to
 * Purchaser.ProcessPurchase, and their rewards land in the data after a wait. Notifications are
 * read from NotificationManager.scheduled after a quit. The next start must leave that list empty.
 */
using System;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// store, ad reward, notifications
public class StoreTests
{
	/// <summary>
	/// Calls the purchase handler directly with the listed product, without going through the
	/// store's buy flow.
	/// </summary>
	static void Buy(int product) => Purchaser.use.ProcessPurchase(new PurchaseEventArgs(Purchaser.use.products[product].product));

	[Fact]
	public void ProductsShowTheStoresNamesAndPricesAndBuyingAnswersUnpaid()
	{
		using var p = Play.Resumed();
		string cash = p.Do("click #1");
		Assert.Contains("[5000 ₽ (Your Life Simulator) (0.99 $)]", cash);
		// the twin at the same price is hidden
		Assert.DoesNotContain("2000 ₽", cash);
		Assert.Contains("Loading...", p.Host.Command("click 5000 ₽"));
		// With no store answering, the purchase fails and the money stays at the starting 50.
		Assert.Contains("Reason: The purchase failed.", p.Do("wait 2"));
		Assert.Equal(50, Play.C.data.money);
		Purchaser.use.RestorePurchase(1);
		Assert.Contains("Restore failed.", p.Do("wait 1"));
	}

	[Fact]
	public void AStorePurchaseGivesItsRewardThroughTheReload()
	{
		using var p = Play.Resumed();
		Buy(0);
		Assert.Contains("The pills are yours.", p.Do("wait 1"));
		// Product 0 adds three pills: 1 + 3 = 4.
		Assert.Equal(4, Play.C.data.nootrop);
		Buy(2);
		p.Do("wait 1");
		p.Do("click Back");
		p.Do("wait 10");
		// Product 2 adds 15000: 50 + 15000 = 15050, once the reload has run during the ten-second
		// wait.
		Assert.Equal(15050, Play.C.data.money);
		Buy(9);
		p.Do("wait 1");
		Assert.True(Play.C.data.shop[5].items[5].s);
		Assert.Equal(5, Play.C.data.shop[5].cUse);
		Play.C.player.states[0].current = 0.01;
		p.Do("wait 1");
		Buy(4);
		p.Do("wait 1");
		Assert.False(Play.C.player.dead);
		// With food at 0.01 the person is near death, and product 4 brings food back to about
		// 259200 seconds, so they live.
		Assert.InRange(Play.C.player.states[0].current, 259190, 259200);
	}

	[Fact]
	public void CoffeeShowsAnAdThatPausesAndResumesAndGivesAnHourAndMoney()
	{
		using var p = Play.Resumed();
		p.Do("click #1");
		p.Do("click Coffee");
		p.Do("wait 2");
		// The ad gives an hour of speed-up, 3600 seconds, and later 25 roubles: 50 + 25 = 75.
		Assert.InRange(Play.C.data.speedTime, 3590, 3600);
		Assert.Contains("Speed-up", p.Do("screen"));
		p.Do("wait 3");
		Assert.Equal(75, Play.C.data.money);
		p.Do("click Back");
		p.Do("click #1");
		Assert.Contains("You are already sped up.", p.Do("click Coffee"));
		p.Do("click Coffee 10₽");
		p.Do("wait 3");
		// The paid coffee adds 10: 75 + 10 = 85.
		Assert.Equal(85, Play.C.data.money);
		Assert.Contains("+10 ₽", p.Do("screen"));
	}

	[Fact]
	public void OnQuitNotificationsAreScheduledAndTheNextStartCancelsThem()
	{
		var p = Play.Resumed();
		p.Do("click Menu");
		p.Do("click Settings");
		p.Do("click More");
		p.Do("click Notifications");
		Play.C.data.speedTime = 500;
		Play.C.data.eat.o = true;
		Play.C.data.eat.t = 300;
		p.Do("quit");
		var food = NotificationManager.scheduled.FindAll(n => n.text == "You need to take care of yourself!");
		Assert.Single(food);
		double left = food[0].delay.TotalSeconds;
		foreach (int before in new[] { 15 * 60, 3600, 7200, 10800 })
			Assert.Contains(NotificationManager.scheduled, n => (int)n.delay.TotalSeconds == (int)(left - before));
		Assert.Contains(NotificationManager.scheduled, n => n.text == "Noodles was delivered!" && n.delay.TotalSeconds == 300);
		Assert.Contains(NotificationManager.scheduled, n => n.text == "The speed-up is over." && n.delay.TotalSeconds == 500);
		p.Dispose();
		// Starting again on the same save cancels every scheduled notification.
		using (p = new Play(false))
			Assert.Empty(NotificationManager.scheduled);
	}

	[Fact]
	public void WithNotificationsOffNoneAreScheduled()
	{
		var p = Play.Resumed();
		// Clears any list left from an earlier test, so the check sees only what this quit
		// schedules with notifications never turned on.
		NotificationManager.CancelAll();
		p.Do("quit");
		Assert.Empty(NotificationManager.scheduled);
		p.Dispose();
	}
}
