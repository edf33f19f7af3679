/*
 * Drives the menu buttons through Game.Start: Play fades into the Default scene with the day-one
 * banner, Credits stay shown until any click, Quit ends the command loop, and a day opens with
 * music before the chrono ticks.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void PlayFadesToTheDayWithItsBanner()
	{
		string printed = Game.Start("button Play\nwait 2\nlook");
		Assert.Contains("sound UI_Menu_Start\nscene Default", printed);
		Assert.Contains("Dayannonce_text: \"Day 1 \\n(j-9 before your paycheck)\"", printed);
		Assert.Equal("Default", Application.loadedLevelName);
	}

	[Fact]
	public void CreditsShowAndAnyClickHidesThem()
	{
		Assert.Contains("Menu/Credits", Game.Start("button Credits\nlook"));
		string printed = Game.Type("click 5 5\nlook");
		Assert.Contains("sound UI_Menu_Back", printed);
		Assert.DoesNotContain("Menu/Credits", printed);
	}

	[Fact]
	public void QuitEndsTheLoop()
	{
		string printed = Game.Start("button Quit\nlook");
		Assert.EndsWith("quit\n", printed);
		Assert.DoesNotContain("--", printed);
	}

	[Fact]
	public void TheDayStartsWithMusicThenTheChronoCountsDown()
	{
		string printed = Game.Start("button Play\nwait 6");
		Assert.Contains("sound Music_Game", printed);
		Assert.Equal(0, Game.Day.START_GAME);
		Game.Type("wait 2");
		float timer = Game.Day.timer;
		// START_GAME turns 1 between 6 and 8 seconds in, and after that each second of waiting
		// takes 60 off the timer.
		Assert.Equal(1, Game.Day.START_GAME);
		Assert.Contains("Chrono: \":\"", Game.Type("look"));
		Game.Type("wait 1");
		Assert.Equal(timer - 60, Game.Day.timer);
	}
}
