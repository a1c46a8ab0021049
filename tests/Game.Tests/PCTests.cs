/*
 * Checks what a resumed game's computer gives, through clicks, taps and waits: money from work,
 * and mood from the internet and games. AtThePC sets the model before the first tap, so each test
 * starts beside that PC.
 */
using Xunit;

// the PC: work, internet, games
public class PCTests
{
	/// <summary>
	/// The model goes into cUse of shop[2] before the tap. The two-second wait lets the walk and
	/// the menu finish.
	/// </summary>
	static Play AtThePC(int model = 0)
	{
		var p = Play.Resumed();
		Play.C.data.shop[2].cUse = model;
		p.Do("tap Computer");
		p.Do("wait 2");
		return p;
	}

	[Fact]
	public void WorkPaysARoubleEachThirtySecondsAndFifteenWhenSpedUp()
	{
		using var p = AtThePC();
		Assert.Contains("Work", p.Do("click Work"));
		Assert.Equal(1, Play.C.player.cAction2);
		p.Do("wait 60");
		// One rouble each 30 seconds: 50 + 60 / 30 = 52. Sped up, it pays one each 15 seconds: 52
		// + 60 / 15 = 56.
		Assert.Equal(52, Play.C.data.money);
		Play.C.data.speedTime = 1000;
		p.Do("wait 60");
		Assert.Equal(56, Play.C.data.money);
		p.Do("tap Floor 2 0 -6");
		p.Do("wait 60");
		// Walking to the floor ends the work, so the next minute adds nothing.
		Assert.Equal(0, Play.C.player.cAction2);
		Assert.Equal(56, Play.C.data.money);
	}

	[Fact]
	public void InternetAndGamesRaiseTheMood()
	{
		using var p = AtThePC();
		p.Do("click Computer");
		p.Do("click Internet");
		Assert.Equal(2, Play.C.player.cAction2);
		var mood = Play.C.player.states[2].current;
		p.Do("wait 10");
		// The ranges allow for frame timing: about 20 in ten seconds from the internet, about 80
		// from games.
		Assert.InRange(Play.C.player.states[2].current - mood, 19, 21);
		p.Do("tap Computer");
		p.Do("click Computer");
		p.Do("click Games");
		Assert.Equal(4, Play.C.player.cAction2);
		mood = Play.C.player.states[2].current;
		p.Do("wait 10");
		Assert.InRange(Play.C.player.states[2].current - mood, 79, 81);
	}

	[Fact]
	public void GamesAreRefusedOnTheOfficePC()
	{
		using var p = AtThePC(1);
		p.Do("click Computer");
		Assert.Contains("Games do not run on this computer.", p.Do("click Games"));
		Assert.NotEqual(4, Play.C.player.cAction2);
	}
}
