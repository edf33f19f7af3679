using System;
using System.IO;
using UnityEngine;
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

	public static GameManager Day { get { return GameObject.FindGameObjectWithTag("Player").GetComponent<GameManager>(); } }
}
