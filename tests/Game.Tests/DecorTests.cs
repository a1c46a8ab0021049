/*
 * Checks buying and placing decor, the wardrobe, sleep and pillows by driving the game with Play
 * commands and then reading the saved data arrays, sprites and renderers. Play.InTheShop takes a
 * setup action, which here sets an item's s flag or the money, and the poster test reopens the
 * game with Restart to check what the save kept.
 */
using Xunit;

// decorate and dress, sleep and pillows
public class DecorTests
{
	[Fact]
	public void ABoughtPosterIsHungKeptAfterARestartAndTakenDown()
	{
		var p = Play.InTheShop(() => Play.C.data.shop[1].items[0].s = true);
		p.Do("drag 900 360 717 360");
		p.Do("click #5");
		p.Do("click #5");
		Assert.Contains("Tap a place to hang the poster", p.Do("click Use"));
		p.Do("tap Poster1");
		p.Do("click OK");
		// Slot 1 holds 1 and, after the restart, its imageNum is 0, so the saved value runs one
		// above the image number and 0 means an empty slot.
		Assert.Equal(new[] { 0, 1, 0 }, Play.C.data.posters);
		p = p.Restart();
		using (p)
		{
			Assert.Equal(0, Play.C.posters[1].imageNum);
			Assert.Equal("posterSunset", Play.C.posters[1].r.material.mainTexture.name);
			// a long press on a hung poster moves it; Remove takes it down
			Assert.Equal("hold NAME SECONDS\n", p.Do("hold"));
			p.Do("hold Poster1 1.5");
			p.Do("tap Poster1");
			Assert.Contains("[Remove]", p.Do("wait 1"));
			p.Do("click Remove");
			Assert.Equal(new[] { 0, 0, 0 }, Play.C.data.posters);
			Assert.False(Play.C.posters[1].r.enabled);
		}
	}

	[Fact]
	public void AFigureIsPlacedWithTheArrowsAndRemoved()
	{
		using var p = Play.InTheShop(() => Play.C.data.shop[3].items[1].s = true);
		p.Do("drag 900 360 351 360");
		p.Do("click #5");
		p.Do("click #6");
		p.Do("click Use");
		p.Do("click [arrowRight]");
		p.Do("click OK");
		// Item 1 is saved as 2, the same one-above offset as the posters.
		Assert.Equal(new[] { 0, 2, 0 }, Play.C.data.figures);
		Assert.Equal("figureCat", Play.C.figures[1].r.sprite.name);
		Play.C.FiguresMode(1);
		p.Do("wait 1");
		p.Do("click Remove");
		Assert.Equal(new[] { 0, 0, 0 }, Play.C.data.figures);
	}

	[Fact]
	public void TheWardrobeBuysWearsAndBackRestoresTheOldClothes()
	{
		using var p = Play.InTheShop(() => Play.C.data.money = 1000);
		p.Do("drag 1250 360 10 360");
		p.Do("click #5");
		Assert.Contains("Casual", p.Do("wait 3"));
		p.Do("click [arrowRight]");
		Assert.Contains("Buy (100 ₽)", p.Do("click [arrowRight]"));
		p.Do("click Buy");
		p.Do("wait 3");
		Assert.Equal(900, Play.C.data.money);
		p.Do("click Use");
		// The cUse value of 2 reappears in the sprite name StandClothes2.
		Assert.Equal(2, Play.C.data.shop[5].cUse);
		Assert.Equal("StandClothes2", Play.C.player.pos[0].sprites[0].sprite.name);
		// The wardrobe coroutine is started directly; the right arrow only previews the next set,
		// and Back restores the worn one and sets cClothes to -1.
		Play.C.StartCoroutine(Play.C.ClothesAction());
		p.Do("wait 2");
		p.Do("click [arrowRight]");
		Assert.Equal("StandClothes3", Play.C.player.pos[0].sprites[0].sprite.name);
		p.Do("click Back");
		Assert.Equal("StandClothes2", Play.C.player.pos[0].sprites[0].sprite.name);
		Assert.Equal(-1, Play.C.cClothes);
	}

	[Fact]
	public void SleepFillsTheSleepNeedAndAPillowRaisesTheMoodByItsFactor()
	{
		using var p = Play.Resumed();
		Play.C.data.shop[0].items[1].s = true;
		// cUse is one above the pillow item index: 2 picks item 1, and 0 means no pillow.
		Play.C.data.shop[0].cUse = 2;
		p.Do("tap Bed");
		p.Do("wait 3");
		Assert.Equal(3, Play.C.player.cAction2);
		var sleep = Play.C.player.states[1].current;
		var mood = Play.C.player.states[2].current;
		// five times the drain, more in the dark
		float coof = Play.C.player.states[1].coof;
		// -6.25 is the five-fold drain times 1.25.
		Assert.True(coof == -5 || coof == -6.25f);
		p.Do("wait 10");
		// Sleep rises by -coof each second, so with coof -5 the ten seconds add about 50.
		Assert.InRange(Play.C.player.states[1].current - sleep, -coof * 10 - 1, -coof * 10 + 1);
		Assert.InRange(Play.C.player.states[2].current - mood, 19, 21);
		// turning is refused until the pillow has been slept on for a day
		p.Do("tap Bed");
		p.Do("click Pillow");
		Assert.Contains("You can turn the pillow over in", p.Do("click Turn over"));
		p.Do("click Back");
		// 90000 seconds is more than one day of 86400.
		Play.C.data.pillowTimer[1] = 90000;
		p.Do("tap Bed");
		p.Do("click Pillow");
		p.Do("click Turn over");
		Assert.True(Play.C.data.pillowBack);
		p.Do("tap Bed");
		p.Do("click Pillow");
		p.Do("click Take off");
		Assert.Equal(0, Play.C.data.shop[0].cUse);
	}

	[Fact]
	public void ThePillowShelfListsOwnedPillowsAndSetsOne()
	{
		using var p = Play.Resumed();
		Play.C.data.shop[0].items[0].s = Play.C.data.shop[0].items[2].s = true;
		p.Do("tap PillowShelf");
		string menu = p.Do("wait 1");
		Assert.Contains("[Feather pillow]", menu);
		Assert.Contains("[Silk pillow]", menu);
		Assert.DoesNotContain("Orthopedic", menu);
		p.Do("click Silk pillow");
		// Silk pillow is item 2, so cUse becomes 3.
		Assert.Equal(3, Play.C.data.shop[0].cUse);
		Assert.True(Play.C.pillows[0].activeInHierarchy);
	}
}
