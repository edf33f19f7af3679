/*
 * Plays each chore through Game: a day opens, Game.Chore waits for the chore's icon and walks the
 * player to it, then typed pointer, key and wait commands drive the chore. Along the way the
 * printed sounds, help text, score and look listing are checked. Done is the closing check once a
 * chore ends. TopPaper, ClickAgainFromBeside and Distances read the scene back to choose the next
 * command or to compare before and after.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static EventManager.Event;

public class ChoreTests
{
	/// <summary>The chore gave its points with its sound, cleared the help, left the list and let
	/// the player move again.</summary>
	static void Done(string printed, string sound, int points, string icon)
	{
		Assert.Contains("sound " + sound, printed);
		Assert.Equal(points, Game.Day.score);
		Assert.Equal("", Game.Help);
		// The space after the icon name makes the match exact, so a longer sprite name that starts
		// with the same icon name does not count.
		Assert.DoesNotContain("sprite " + icon + " ", Game.Type("look"));
		Assert.True(Game.Day.GetComponent<Character>().CanMove);
	}

	static string Keys(int count)
	{
		return string.Join("\n", Enumerable.Repeat("key a", count));
	}

	[Fact]
	public void SigningThroughBothCheckpoints()
	{
		Assert.Contains("sound GP_Docu_Start", Game.Chore(E_SIGN, "Icon_Sign"));
		Assert.False(Game.Day.GetComponent<Character>().CanMove);
		// Presses at 250,200, drags through 310,300 and 490,300, the two checkpoints, and
		// releases; the half-second wait lets the result sound print before Done looks for it.
		Done(Game.Type("move 250 200\ndown\nmove 310 300\nmove 490 300\nup\nwait 0.5"), "GP_Docu_Success", 25, "Icon_Sign");
	}

	[Fact]
	public void ASignatureFailsWhenReleasedWithNoCheckpointOrWhenThePointerLeavesThePanel()
	{
		Game.Chore(E_SIGN, "Icon_Sign");
		// Releasing where it was pressed crosses no checkpoint; the second try passes 310,300 and
		// then goes down to 310,560, leaving the panel, so both fail with 0 points.
		Done(Game.Type("move 250 200\ndown\nup"), "GP_Docu_Fail", 0, "Icon_Sign");
		Game.Chore(E_SIGN, "Icon_Sign");
		Done(Game.Type("move 250 200\ndown\nmove 310 300\nmove 310 560\nup"), "GP_Docu_Fail", 0, "Icon_Sign");
	}

	static string TopPaper()
	{
		// Captures the word after Papers/ for the paper drawn at the centre, 400,300; when none is
		// there the result is an empty string.
		return Regex.Match(Game.Type("look"), "Papers/(\\w+) \\d: sprite .* at 400,300\n").Groups[1].Value;
	}

	[Fact]
	public void SortingThreeBluePapersRightAndThreeRedLeft()
	{
		Game.Chore(E_SORT, "Icon_Papers");
		string printed = "";
		for (int paper = 0; paper < 6; paper++)
		{
			// Six drags from the centre: Bleu papers go right to 640 and every other paper left to
			// 160; the final tenth of a second lets the success sound and the 20 points arrive.
			printed += Game.Type("move 400 300\ndown\nmove " + (TopPaper() == "Bleu" ? 640 : 160) + " 300\nup");
		}
		Done(printed + Game.Type("wait 0.1"), "GP_Docu_Success", 20, "Icon_Papers");
	}

	[Fact]
	public void APaperDroppedInTheMiddleSnapsBackAndPickingASortedOneUpUncountsIt()
	{
		Game.Chore(E_SORT, "Icon_Papers");
		SortTask sort = Object.FindObjectsOfTypeAll(typeof(SortTask)).Cast<SortTask>().Single();
		string top = TopPaper();
		Game.Type("move 400 300\ndown\nmove 430 300\nup");
		Assert.Equal(top, TopPaper());
		string side = top == "Bleu" ? "640" : "160";
		Game.Type("move 400 300\ndown\nmove " + side + " 300\nup");
		Assert.Equal(1, sort.redPictures + sort.bluePictures);
		// The pointer is still over the sorted pile, so pressing picks that paper up again, and
		// the count falls to 0 on the move, before release.
		Game.Type("down\nmove 400 250");
		Assert.Equal(0, sort.redPictures + sort.bluePictures);
		Game.Type("up");
		Assert.Equal(0, sort.redPictures + sort.bluePictures);
		Assert.Equal(top, TopPaper());
	}

	[Fact]
	public void WritingTheMailThenEnter()
	{
		Game.Chore(E_MAIL, "Icon_Mail");
		Assert.Equal("Smash your keyboard!", Game.Help);
		Game.Type(Keys(24));
		Assert.Equal("Hit 'Enter'!", Game.Help);
		Assert.Contains("Mail text: \"Send : I have no idea of what I am doing but I must do it so I can earn money.\"", Game.Type("look"));
		Done(Game.Type("key return"), "GP_Mail_Send", 5, "Icon_Mail");
	}

	[Fact]
	public void EnterBeforeTheMailIsCompleteSendsNothing()
	{
		Game.Chore(E_MAIL, "Icon_Mail");
		string printed = Game.Type(Keys(3) + "\nkey return\nlook");
		Assert.DoesNotContain("GP_Mail_Send", printed);
		Assert.Contains("Mail text: \"Send : I have no id\"", printed);
		Assert.Equal(0, Game.Day.score);
		Assert.Equal("Smash your keyboard!", Game.Help);
	}

	[Fact]
	public void RepairingThePrinterTakesTheRolledNumberOfHits()
	{
		Assert.Contains("sound GP_Photo_EmptyPaper", Game.Chore(E_REPARE, "Icon_Printer"));
		string printed = "";
		// Clicks every 0.2 seconds until printing starts; the 1000-character cap ends the loop if
		// it never does, and the asserts then fail.
		while (!printed.Contains("GP_Photo_Printing") && printed.Length < 1000)
		{
			printed += Game.Type("click 400 300\nwait 0.2");
		}
		Assert.InRange(Regex.Matches(printed, "sound Smash_0[1-4]").Count, 3, 5);
		Done(printed, "GP_Photo_Printing", 10, "Icon_Printer");
	}

	/// <summary>Shows the station again, as the next chore of its kind does, clicks it from beside
	/// it and returns what a second of play printed.</summary>
	static string ClickAgainFromBeside(MonoBehaviour station)
	{
		// The station's first child is projected to screen pixels and rounded to whole numbers for
		// the click command.
		station.gameObject.SetActive(true);
		Vector3 at = Camera.main.WorldToScreenPoint(station.transform.GetChild(0).position);
		return Game.Type("click " + System.Math.Round(at.x) + " " + System.Math.Round(at.y) + "\nwait 1");
	}

	[Fact]
	public void FeedingThePrisonerOnceAClickEvenFromBesideHim()
	{
		Done(Game.Chore(E_PRISONER, "Icon_Prisoner"), "GP_Prisonnier_Full", 5, "Icon_Prisoner");
		Transform player = GameObject.FindGameObjectWithTag("Player").transform;
		PrisonerTask prisoner = Object.FindObjectsOfTypeAll(typeof(PrisonerTask)).Cast<PrisonerTask>().First(p => Vector3.Distance(p.transform.position, player.position) < 2f);
		Assert.Single(Regex.Matches(ClickAgainFromBeside(prisoner), "GP_Prisonnier_Full"));
		Assert.Equal(10, Game.Day.score);
	}

	[Fact]
	public void TakingTheRubbishToTheBin()
	{
		Assert.Contains("sound GP_Ordure_Grab", Game.Chore(E_TRASH, "Icon_Rubbish"));
		Match bin = Regex.Match(Game.Type("look"), "sprite Icon_Bin at (\\d+),(\\d+)");
		Assert.Equal(0, Game.Day.score);
		// After the bin is clicked, the pointer moves away and four seconds let the player walk
		// there and throw.
		Done(Game.Type("click " + bin.Groups[1] + " " + bin.Groups[2] + "\nmove 5 5\nwait 4"), "GP_Ordure_Throw", 20, "Icon_Bin");
		Assert.Single(Regex.Matches(ClickAgainFromBeside(Object.FindObjectsOfTypeAll(typeof(BenneTask)).Cast<BenneTask>().Single()), "GP_Ordure_Throw"));
		Assert.Equal(40, Game.Day.score);
	}

	[Fact]
	public void BringingTheCoffeeSendsTheSbireBack()
	{
		string printed = Game.Chore(E_COFFEE, "Icon_Coffee");
		ScriptMecChiant sbire = GameObject.Find("Sbire").GetComponent<ScriptMecChiant>();
		Assert.True(sbire.isFollowing);
		Assert.Contains("sound GP_Chieur_AskCafe", printed);
		Assert.Equal("Start the machine!", Game.Help);
		// Clicking the machine switches the help to Wait...; 5.5 seconds later a complaint has
		// played and the cup shows at 550,300.
		printed = Game.Type("click 310 300");
		Assert.Equal("Wait...", Game.Help);
		printed += Game.Type("wait 5.5\nlook");
		Assert.Contains("GP_Chieur_Plaint_0", printed);
		Assert.Contains("CoffeeTask/Cup: sprite Cup at 550,300", printed);
		Assert.Equal("Pick up the coffee!", Game.Help);
		Done(Game.Type("click 550 300"), "GP_Cafe_Grab", 15, "Icon_Coffee");
		Assert.False(sbire.isFollowing);
	}

	[Fact]
	public void AnsweringThePhoneToTheEndOfTheCall()
	{
		Game.Chore(E_PHONE, "Icon_Phone");
		Assert.Contains("sound GP_Phone_Voice", Game.Type("click 400 300"));
		Assert.Equal("Hang up at the end of the call!", Game.Help);
		Done(Game.Type("wait 5.5\nclick 400 300"), "GP_Phone_HangDown", 10, "Icon_Phone");
	}

	[Fact]
	public void HangingUpEarlyClosesTheChoreWithNoPointsAndTheNextRingOpensAtOnceWithinRange()
	{
		Game.Chore(E_PHONE, "Icon_Phone");
		Done(Game.Type("click 400 300\nwait 1\nclick 400 300"), "GP_Phone_HangDown", 0, "Icon_Phone");
		Game.Type("click 450 505\nwait 3");
		// An empty then-command makes Await click the icon as soon as it shows.
		Assert.Contains("sound GP_Phone_Ring", Game.Await(E_PHONE, "Icon_Phone", ""));
		Assert.Equal("Pick up the phone!", Game.Help);
	}

	static float[] Distances(Transform messes, Vector3 from)
	{
		return Enumerable.Range(0, messes.childCount).Select(i => Vector3.Distance(messes.GetChild(i).position, from)).OrderBy(d => d).ToArray();
	}

	[Fact]
	public void RubbingTheDogsMessClearsTheNearestAndLowersTheDogsCount()
	{
		// A null kind makes Await drop every chore but the rubbish while it waits for the mess.
		Game.Chore(null, "Mess");
		Assert.Equal("Rub the stain!", Game.Help);
		Transform messes = GameObject.Find("ShitDog").transform;
		Vector3 player = GameObject.FindGameObjectWithTag("Player").transform.position;
		ScriptChien dog = GameObject.Find("Dog").GetComponent<ScriptChien>();
		int count = dog.shitCount;
		// ShitDog itself stands where the player does, and the nearest mess is not its first child.
		messes.position = player;
		// Children sit 3, 4, 5... units out along x and the clone 1 unit out, so the stain rubbed
		// away should be the clone.
		for (int i = 0; i < messes.childCount; i++)
		{
			messes.GetChild(i).position = player + new Vector3(3f + i, 0f, 0f);
		}
		((GameObject)Object.Instantiate(messes.GetChild(0).gameObject, player + new Vector3(1f, 0f, 0f), Quaternion.identity)).transform.parent = messes;
		float[] before = Distances(messes, player);
		string rubbing = string.Join("\n", Enumerable.Range(0, 34).Select(i => i % 2 == 0 ? "move 450 300" : "move 350 300"));
		Done(Game.Type("move 350 300\ndown\n" + rubbing + "\nup"), "GP_Chien_FrottePropre", 10, "Stain");
		// Only the smallest distance is gone, and the dog's count drops by one.
		Assert.Equal(before.Skip(1), Distances(messes, player));
		Assert.Equal(count - 1, dog.shitCount);
	}
}
