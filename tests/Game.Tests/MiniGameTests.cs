/*
 * Plays the paper-throw mini-game with touch commands, using Aim for a hit and touching far left
 * for misses, then reads the score and attempts from the screen text.
 */
using System;
using Xunit;

// the paper-throw mini-game
public class MiniGameTests
{
	// where to touch so that the throw lands in the bin against the fan's wind (the arm's own rules)
	static string Aim(float wind)
	{
		// drop is 720 / 16 * 9 = 405 in integer arithmetic. With no wind the touch is 640 288; a
		// wind of 4 gives Asin(0.5) = 30 degrees, a third of 90, so x = 640 + 202 = 842.
		float force = 0.4f, drop = 720 / 16 * 9;
		double dir = Math.Asin(wind / (20 * force)) * 180 / Math.PI / 90;
		return "touch " + (int)(dir * drop * 1.5 + 640) + " " + (int)(force * 720);
	}

	static Play AtTheBin()
	{
		var p = Play.Resumed();
		p.Do("tap Bin");
		p.Do("wait 2");
		return p;
	}

	[Fact]
	public void AHitAndAMissAreCountedAndTheEndGivesTheMoodReward()
	{
		using var p = AtTheBin();
		Assert.Contains("Throw paper balls into the bin", p.Do("click Throw paper"));
		p.Do("click Back");
		p.Do(Aim(GameCont.use.games[0].speed));
		Assert.Contains("<b>1 point</b>/9 attempts left", p.Do("wait 2"));
		p.Do("touch 100 288");
		Assert.Contains("<b>1 point</b>/8 attempts left", p.Do("wait 3"));
		// Eight more misses use up the ten attempts.
		for (int i = 0; i < 8; i++) { p.Do("touch 100 288"); p.Do("wait 3"); }
		string end = p.Do("wait 2");
		Assert.Contains("You scored 1 point of 10.", end);
		Assert.Contains("Mood: +2%", end);
		Assert.Equal(-1, GameCont.use.cGame);
		p.Do("click Back");
		p.Do("tap Bin");
		p.Do("wait 2");
		Assert.Contains("You have played today already.", p.Do("click Throw paper"));
	}

	[Fact]
	public void BackLeavesTheGameEarly()
	{
		using var p = AtTheBin();
		p.Do("click Throw paper");
		p.Do("click Back");
		p.Do("click Back");
		Assert.Equal(-1, GameCont.use.cGame);
		Assert.False(GameCont.use.gObjs[0].activeInHierarchy);
	}
}
