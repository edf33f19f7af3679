/*
 * Runs whole days: the banner by day number, reaching the target, pausing, the menu and Day one
 * buttons, losing and winning, walking, and when chores appear. The SaveObject's position carries
 * the save, which the tests plant before Play and read afterwards. Its x is the day and its z the
 * best, and y follows 40 and 60 on days 1 and 2.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class DayTests
{
	static Transform Save { get { return GameObject.Find("SaveObject").transform; } }

	static Transform Player { get { return GameObject.FindGameObjectWithTag("Player").transform; } }

	[Fact]
	public void TheBannerTellsTheDaysLeftThenThanksThenOnlyTheDay()
	{
		// Each round plants the day before Play: day 9 tells of one day left, day 10 thanks the
		// player, and day 11 shows only the number.
		foreach (var (day, banner) in new[] { (9, "Day 9 \\n(j-1 before your paycheck)\""), (10, "Day 10 \\n Congratulation ! \\n Thanks for playing !\""), (11, "Day 11\"") })
		{
			Game.Start("");
			Save.position = new Vector3(day, 200f, 0f);
			Assert.Contains("Dayannonce_text: \"" + banner, Game.Type("button Play\nwait 2\nlook"));
		}
	}

	[Fact]
	public void ReachingTheTargetShowsGoodJobOnceClosesTheIconsAndRushesTheClock()
	{
		Assert.Contains("sprite Icon_", Game.Start("button Play\nwait 8\nlook"));
		Game.Day.score = Game.Day.scoreMax;
		float timer = Game.Day.timer;
		string printed = Game.Type("wait 1\nlook");
		Assert.Single(Regex.Matches(printed, "sound UI_EarnPoints"));
		Assert.Contains("GoodJob: \"Good job\"", printed);
		Assert.DoesNotContain("sprite Icon_", printed);
		// That one second takes 7 * 60 off the timer, where a normal second takes 60.
		Assert.Equal(timer - 7 * 60, Game.Day.timer);
	}

	[Fact]
	public void PauseStopsTheClockAndThePlayerAndClosingRestartsTheClockOnce()
	{
		Game.Start("button Play\nwait 3");
		// Escape pressed 3 seconds in opens no menu; escape pressed 5 seconds later does.
		Assert.DoesNotContain("UI_Menu_Ok", Game.Type("key escape\nup 1\nwait 5"));
		Assert.Contains("sound UI_Menu_Ok", Game.Type("key escape"));
		float timer = Game.Day.timer;
		Vector3 at = Player.position;
		// While paused, a held press and a second's wait move neither the clock nor the player.
		Assert.Contains("buttons: Resume, Menu, Day one", Game.Type("move 200 300\ndown\nwait 1\nup\nlook"));
		Assert.Equal(timer, Game.Day.timer);
		Assert.Equal(at, Player.position);
		Assert.Contains("sound UI_Menu_Back", Game.Type("button Resume"));
		timer = Game.Day.timer;
		Game.Type("wait 1");
		Assert.Equal(timer - 60, Game.Day.timer);
		// A press and release of button 1 also opens the menu.
		Assert.Contains("sound UI_Menu_Ok", Game.Type("down 1\nup 1"));
		Assert.Contains("sound UI_Menu_Back", Game.Type("key escape"));
		Assert.False(Game.Day.PAUSE_canvas.enabled);
	}

	[Fact]
	public void PauseMenuGoesBackToTheMenuAtDayOneKeepingTheBestAndDayOneReloadsTheDay()
	{
		Game.Start("button Play\nwait 8");
		Save.position = new Vector3(3f, 80f, 5f);
		// Going to the menu resets the save to day 1 and y 40 but keeps best 5, and the SaveObject
		// stays single across scenes.
		Assert.Contains("scene SceneMenu", Game.Type("key escape\nbutton Menu\nwait 2"));
		Assert.Single(Object.FindObjectsOfTypeAll(typeof(GameObject)), o => o.name == "SaveObject");
		Assert.Equal(new Vector3(1f, 40f, 5f), Save.position);

		Save.position = new Vector3(3f, 80f, 5f);
		Assert.Contains("Day: \"Day 3\"", Game.Type("button Play\nwait 8\nlook"));
		Assert.Contains("Dayannonce_text: \"Day 1 ", Game.Type("key escape\nbutton Day one\nwait 2\nlook"));
		Assert.Equal(new Vector3(1f, 40f, 5f), Save.position);
	}

	[Fact]
	public void ALostDayBringsTheAngryBossThenDayOneKeepingTheBest()
	{
		Game.Start("");
		Save.position = new Vector3(3f, 80f, 5f);
		string printed = Game.Type("button Play\nwait 67.5");
		Assert.Equal(0, Game.Day.timer);
		Vector3 at = Player.position;
		// After the time-out, a held press no longer walks the player.
		printed += Game.Type("move 200 300\ndown\nwait 1\nup\nwait 6.5\nlook");
		Assert.Equal(at, Player.position);
		Assert.True(Regex.IsMatch(printed, "GP_Boss_Door(.|\n)*GP_Boss_TimeOut(.|\n)*GP_Boss_BAd\nsound Jingle_Loose(.|\n)*Chrono: \"Fail !\""), printed);
		Assert.Contains("Angry icon: sprite Angry", printed);
		Assert.Contains("scene Default", Game.Type("wait 3"));
		Assert.Equal(new Vector3(1f, 40f, 5f), Save.position);
	}

	[Fact]
	public void AWonDayBringsTheHappyBossThenTheNextDayWithAHigherTargetAndBest()
	{
		Game.Start("button Play\nwait 8");
		// 40 points win day 1, which brings day 2 with best 2 and the save at 2, 60, 2.
		Game.Day.score = 40;
		string printed = Game.Type("wait 16.5\nlook");
		Assert.True(Regex.IsMatch(printed, "GP_Boss_Door(.|\n)*GP_Boss_TimeOut(.|\n)*GP_Boss_Good\nsound Jingle_Victory(.|\n)*Chrono: \"Win !\""), printed);
		Assert.Contains("Happy icon: sprite Happy", printed);
		printed = Game.Type("wait 3\nlook");
		Assert.Contains("Dayannonce_text: \"Day 2 \\n(j-8 before your paycheck)\"", printed);
		Assert.Contains("Best: \"(Best : 2)\"", printed);
		Assert.Equal(new Vector3(2f, 60f, 2f), Save.position);
	}

	[Fact]
	public void HoldingTheButtonOverTheFloorWalksThePlayerThere()
	{
		Game.Start("button Play\nwait 8\nmove 200 300\ndown\nwait 0.5");
		Assert.True(Player.position.x < -6f);
		Assert.True(Player.GetChild(0).GetComponent<Animation>().IsPlaying("walk"));
		Assert.False(Player.GetComponent<Character>().rollingaudio.mute);
		Game.Type("up\nwait 2");
		// After release the player ends at -12, 0, 4, idle, with the rolling sound muted.
		Assert.Equal(new Vector3(-12f, 0f, 4f), Player.position);
		Assert.True(Player.GetChild(0).GetComponent<Animation>().IsPlaying("idle"));
		Assert.True(Player.GetComponent<Character>().rollingaudio.mute);
	}

	[Fact]
	public void ChoresAppearOnlyDuringPlayAtMostFiveAndNeverTwoOfAKind()
	{
		// No chore sound plays in the first six seconds; after that, each second the look listing
		// holds at most five icons, all different.
		Assert.DoesNotContain("UI_NewTask", Game.Start("button Play\nwait 6"));
		for (int second = 0; second < 60; second++)
		{
			string[] icons = Regex.Matches(Game.Type("wait 1\nlook"), "sprite (Icon_\\w+)").Select(m => m.Groups[1].Value).ToArray();
			Assert.InRange(icons.Length, 0, 5);
			Assert.Equal(icons.Distinct().Count(), icons.Length);
		}
	}
}
