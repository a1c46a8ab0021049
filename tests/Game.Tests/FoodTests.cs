/*
 * Covers ordering, delivery and eating of meals, the not-enough-money path and the spoiled spice,
 * all driven through Play commands and checked on the money, the eat flags and the need states.
 */
using Xunit;

// food
public class FoodTests
{
	[Fact]
	public void AMealIsPaidDeliveredToTheDoorAndEaten()
	{
		using var p = Play.Resumed();
		p.Do("tap Computer");
		p.Do("wait 2");
		p.Do("click Eat");
		Assert.Contains("Cheap and filling", p.Do("click Noodles"));
		p.Do("click Yes");
		p.Do("wait 1");
		// The noodles take 10 from the starting 50.
		Assert.Equal(40, Play.C.data.money);
		Assert.True(Play.C.data.eat.o);
		// Delivery is about 600 seconds away, so the 600-second wait brings [food] onto the
		// screen.
		Assert.InRange(Play.C.data.eat.t, 590, 600);
		p.Do("click Back");
		Assert.Contains("[food]", p.Do("wait 600"));
		p.Do("tap Door");
		p.Do("wait 3");
		Assert.True(Play.C.data.eat.s);
		p.Do("tap Computer");
		p.Do("wait 3");
		var food = Play.C.player.states[0].current;
		var mood = Play.C.player.states[2].current;
		p.Do("tap Meal0");
		p.Do("click Yes");
		p.Do("wait 3");
		Assert.False(Play.C.data.eat.s);
		// Needs move by 2592 per percent, the same unit the spice test below multiplies Percent
		// by: food gains 15 percent and mood loses 20.
		Assert.InRange(Play.C.player.states[0].current - food, 15 * 2592 - 10, 15 * 2592);
		Assert.InRange(mood - Play.C.player.states[2].current, 20 * 2592, 20 * 2592 + 10);
	}

	[Fact]
	public void TooLittleMoneyOpensTheNotEnoughMoneyEvent()
	{
		using var p = Play.Resumed();
		Play.C.data.money = 5;
		p.Do("tap Computer");
		p.Do("wait 2");
		p.Do("click Eat");
		p.Do("click Noodles");
		Assert.Contains("Not enough money", p.Do("click Yes"));
		Assert.False(Play.C.data.eat.o);
		Assert.Equal(5, Play.C.data.money);
	}

	[Fact]
	public void TheMouldySpiceSpoilsTheMood()
	{
		using var p = Play.Resumed();
		Play.C.data.spice = true;
		p.Do("tap Computer");
		p.Do("wait 2");
		// half of the mood's percent is lost
		var mood = Play.C.player.states[2].current;
		// For example, a mood at 60 percent gives lost = 30, so the later drop must lie between 29
		// and 31 times 2592.
		int lost = Play.C.player.Percent(Play.C.player.states[2]) / 2;
		p.Do("click Spice");
		Assert.Contains("Mould!", p.Do("wait 5"));
		Assert.False(Play.C.data.spice);
		p.Do("wait 3");
		Assert.InRange(mood - Play.C.player.states[2].current, (lost - 1) * 2592, (lost + 1) * 2592);
	}
}
