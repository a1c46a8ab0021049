/*
 * Buys through the PC's shop in a resumed game and follows each purchase into the save's money and
 * shop entries. Controls are reached by number after drags that scroll the list, so these tests
 * depend on the screen layout.
 */
using Xunit;

// the shop on the PC
public class ShopTests
{
	/// <summary>
	/// The money is set inside the delegate, which runs after the game resumes and before the shop
	/// opens.
	/// </summary>
	static Play InTheShop(int money) => Play.InTheShop(() => Play.C.data.money = money);

	[Fact]
	public void ABoughtPillowIsOrderedArrivesAtTheDoorAndIsUsed()
	{
		using var p = InTheShop(1000);
		string groups = p.Do("wait 1");
		Assert.Contains("Pillows", groups);
		// The first click opens the group, and the same number then picks the pillow.
		p.Do("click #5");
		Assert.Contains("150 ₽", p.Do("click #5"));
		Assert.Contains("Feather pillow is ordered.", p.Do("click Buy"));
		p.Do("wait 3");
		Assert.Equal(850, Play.C.data.money);
		// 1000 - 150 = 850, and delivery is about two days away: 2 × 86400 = 172800 seconds.
		Assert.InRange(Play.C.data.shop[0].items[0].t, 172790, 172800);
		p.Do("click Back");
		p.Do("wait 1");
		Assert.Contains("Feather pillow", p.Do("click Ordered"));
		p.Do("click Back");
		p.Do("click Back");
		p.Do("click Back");
		p.Do("wait 1");
		// a pill takes a day off the delivery
		Play.C.data.nootrop = 1;
		p.Do("click [parcel]");
		p.Do("click Use pill");
		// The pill brings 172800 down to about 86400.
		Assert.InRange(Play.C.data.shop[0].items[0].t, 86300, 86400);
		// A timer of one second lets the parcel arrive during the wait at the door.
		Play.C.data.shop[0].items[0].t = 1;
		p.Do("click Back");
		p.Do("tap Door");
		Assert.Contains("Feather pillow was delivered!", p.Do("wait 2"));
		Assert.True(Play.C.data.shop[0].items[0].s);
		Assert.Equal(1, Play.C.data.shop[0].cUse);
	}

	[Fact]
	public void AnOwnedPCIsUsedAndModelTwoIsUpgraded()
	{
		using (var p = InTheShop(3000))
		{
			Play.C.data.shop[2].items[1].s = true;
			p.Do("drag 900 360 534 360");
			p.Do("click #5");
			p.Do("click #6");
			p.Do("click Use");
			p.Do("wait 2");
			Assert.Equal(2, Play.C.pc.pcNum);
			p.Do("tap Computer");
			p.Do("wait 1");
			p.Do("click Computer");
			p.Do("click Shop");
			// 3000 - 1250 = 1750 once the four-second wait lets the upgrade's payment go through.
			Assert.Contains("Buy x2.5 for 1250 ₽", p.Do("click Upgrade"));
			p.Do("click Buy x2.5");
			Assert.Equal(1, Play.C.data.pcUpg);
			p.Do("wait 4");
			Assert.Equal(1750, Play.C.data.money);
		}
	}

	[Fact]
	public void TheAquariumIsBoughtFromItsEvent()
	{
		using var p = InTheShop(1000);
		p.Do("drag 900 360 300 360");
		string offer = p.Do("click #6");
		Assert.Contains("Buy an aquarium for the room?", offer);
		p.Do("click Buy (700 ₽)");
		p.Do("wait 4");
		Assert.True(Play.C.data.shop[4].items[0].o);
		// 1000 - 700 = 300, and the aquarium's shop entry is flagged o.
		Assert.Equal(300, Play.C.data.money);
	}
}
