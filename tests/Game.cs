using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Runs the example on typed commands and returns what it printed.</summary>
static class Game
{
	public static string Start(string commands)
	{
		return Printed(() => Program.Run(new StringReader(commands)));
	}

	public static string Type(string commands)
	{
		return Printed(() => { foreach (string line in commands.Split('\n')) Program.Do(line); });
	}

	static string Printed(Action run)
	{
		var printed = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(printed);
		try { run(); }
		finally { Console.SetOut(console); }
		Assert.DoesNotContain("exception", printed.ToString());
		return printed.ToString();
	}

	/// <summary>Starts a day, waits for the chore's icon and clicks it from where the player
	/// stands, then lets the player walk there with the pointer moved away.</summary>
	public static string Chore(EventManager.Event? kind, string icon)
	{
		return Start("button Play\nwait 7") + Await(kind, icon, "\nmove 5 5\nwait 4");
	}

	/// <summary>Waits for the chore's icon, dropping other chores but the rubbish as they come, and
	/// clicks it.</summary>
	public static string Await(EventManager.Event? kind, string icon, string then)
	{
		EventManager events = Day.GetComponent<EventManager>();
		string printed = "";
		for (int second = 0; second < 60; second++)
		{
			Match shown = Regex.Match(Type("look"), "sprite " + icon + " at (\\d+),(\\d+)");
			if (shown.Success)
			{
				return printed + Type("click " + shown.Groups[1] + " " + shown.Groups[2] + then);
			}
			foreach (EventManager.Event other in Enum.GetValues<EventManager.Event>())
			{
				if (other != kind && other != EventManager.Event.E_TRASH) events.RemoveFromList(other);
			}
			printed += Type("wait 1");
		}
		throw new Exception(icon + " never showed");
	}

	public static string Help { get { return GameObject.Find("Help_Text").GetComponent<Text>().text; } }

	public static GameManager Day { get { return GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>(); } }
}
