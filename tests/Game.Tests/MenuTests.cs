/*
 * Walks the menu by its button texts through Play commands and checks what each entry changes:
 * PlayerPrefs keys, the save, sound playback, scene objects and the text colour of toggle buttons.
 * The language test expects the scene to reload, seen as a new Play.C. The quit test expects the
 * host to record a quit and the save to hold the last money.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// menu and settings
public class MenuTests
{
	[Fact]
	public void TheMenuOpensAndEscapeClosesEachLevel()
	{
		using var p = Play.Resumed();
		Assert.Contains("[Settings]", p.Do("click Menu"));
		Assert.Contains("[More]", p.Do("click Settings"));
		p.Do("key escape");
		Assert.Contains("[Full reset]", p.Do("screen"));
		p.Do("key escape");
		Assert.False(Play.C.menu);
	}

	[Fact]
	public void SoundNotificationsAndAutoModeToggleAndShowTheirColour()
	{
		using var p = Play.Resumed();
		p.Do("click Menu");
		p.Do("click Settings");
		Assert.True(Play.C.a.isPlaying);
		// A text colour with red 0 marks an option that is on, and red 1 one that is off: sound
		// starts playing with 0 and turns to 1 when switched off.
		Assert.Equal(0, Play.C.menuButtons[0].submenu[0].textColor.r);
		p.Do("click Sound");
		Assert.False(Play.C.a.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.Equal(1, Play.C.menuButtons[0].submenu[0].textColor.r);
		p.Do("click Auto mode");
		Assert.True(Play.C.data.autoMode);
		Assert.Equal(0, Play.C.menuButtons[0].submenu[3].textColor.r);
		p.Do("click More");
		p.Do("click Notifications");
		Assert.Equal(1, PlayerPrefs.GetInt("push"));
		Assert.Equal(0, Play.C.menuButtons[0].submenu[5].submenu[0].textColor.r);
	}

	[Fact]
	public void GraphicsStepsThroughTheLevelsAndOrientationIsHiddenHere()
	{
		using var p = Play.Resumed();
		p.Do("click Menu");
		p.Do("click Settings");
		string more = p.Do("click More");
		Assert.Contains("[Graphics: Simple]", more);
		Assert.DoesNotContain("Orientation", more);
		// Each click moves to the next level: Simple, then Good, then Fastest, which is stored as
		// 0 and turns the first light off.
		Assert.Contains("[Graphics: Good]", p.Do("click Graphics"));
		Assert.True(Play.C.highLevelGraphics[0].activeInHierarchy);
		Assert.Contains("[Graphics: Fastest]", p.Do("click Graphics"));
		Assert.False(Play.C.times[0].lights[0].gameObject.activeInHierarchy);
		Assert.Equal(0, PlayerPrefs.GetInt("levelGraphics"));
	}

	[Fact]
	public void TheLanguageListShowsTheFilesAndChoosingOneReloads()
	{
		using var p = Play.Resumed();
		p.Do("click Menu");
		p.Do("click Settings");
		Assert.Contains("[English]", p.Do("click Language"));
		var before = Play.C;
		p.Do("click English");
		p.Do("wait 2");
		Assert.NotSame(before, Play.C);
		Assert.Equal("English", PlayerPrefs.GetString("lang"));
		Assert.Equal("Alex", Play.C.data.name);
	}

	[Fact]
	public void StatisticsAboutAndLinksTellTheirText()
	{
		using var p = Play.Resumed();
		p.Do("click Menu");
		Assert.Contains("Name: Alex / Time lived:", p.Do("click Statistics"));
		p.Do("click Back");
		p.Do("click Menu");
		p.Do("click Info");
		Assert.Contains("Version 1.0.0", p.Do("click About"));
		p.Do("click Back");
		var printed = new StringWriter();
		// Console output is redirected only for the click and restored in finally, so the OpenURL
		// line can be read from the captured text.
		var console = Console.Out;
		Console.SetOut(printed);
		try { p.Do("click Website"); }
		finally { Console.SetOut(console); }
		Assert.Contains("OpenURL: http://studio.example", printed.ToString());
	}

	[Fact]
	public void FullResetStartsANewGameAndQuitSavesAndEndsTheProgram()
	{
		using var p = Play.Resumed();
		p.Do("click Menu");
		p.Do("click Full reset");
		Assert.Contains("Welcome!", p.Do("wait 2"));
		// After a full reset the game waits on the welcome screens until Start is clicked.
		Assert.False(Play.C.loaded);
		p.Do("click Next");
		p.Do("click Start");
		Play.C.data.money = 77;
		p.Do("click Menu");
		p.Do("click Quit");
		Assert.True(p.Host.Quit);
		Assert.Contains("\"money\":77", PlayerPrefs.GetString("pl"));
	}
}
