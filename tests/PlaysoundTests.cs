/*
 * Plays a clip picked by its field name and checks that the printed line is the clip's own name,
 * while a misspelt name throws. The tests run one at a time because all of them share static game
 * state.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlaysoundTests
{
	[Fact]
	public void PlaysAClipByItsFieldNameAndAMisspeltNameThrows()
	{
		var sounds = new GameObject("Sounds").AddComponent<Playsound>();
		sounds.audiosource = sounds.gameObject.AddComponent<AudioSource>();
		sounds.UI_Clic = new AudioClip { name = "click" };
		var speaker = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(speaker);
		try { sounds.Play_sound("UI_Clic"); }
		finally { Console.SetOut(console); }
		Assert.Equal("sound click", speaker.ToString().Trim());
		Assert.Throws<NullReferenceException>(() => sounds.Play_sound("UI_Clik"));
	}
}
