// The host's part, a stand-in for the engine's player: the start of the game on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads SceneMenu, then runs frames on the commands typed on standard input
/// until Quit or the end of the input. Each input command runs one frame after it.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Run(Console.In);
	}

	public static void Run(TextReader input)
	{
		// Boot builds the first pair at once, so SceneMenu's objects exist before the first frame;
		// the second pair becomes index 1, reached by the name "Default".
		SceneManager.Boot(("SceneMenu", Scenes.Menu), ("Default", Scenes.Default));
		// The first frame runs before anything can be typed.
		Application.Step();
		string line;
		// hasQuit is checked before each read, so no line is consumed after a frame calls Quit;
		// running out of input also ends the loop, but without printing quit.
		while (!Application.hasQuit && (line = input.ReadLine()) != null)
		{
			Do(line.Trim());
		}
		if (Application.hasQuit)
		{
			Console.WriteLine("quit");
		}
	}

	public static void Do(string line)
	{
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// A blank or space-only line gives no words and runs no frame.
		if (word.Length == 0)
		{
			return;
		}
		switch (word[0])
		{
			case "wait":
				// Seconds become frames at 60 a second, rounded: "wait 0.5" runs 30 frames and
				// "wait 0.01" runs 1; the loop stops early if a frame quits.
				for (int i = (int)Math.Round(double.Parse(word[1]) * 60); i > 0 && !Application.hasQuit; i--)
				{
					Application.Step();
				}
				break;
			case "move":
				Input.mousePosition = new Vector3(Number(word[1]), Number(word[2]), 0f);
				Application.Step();
				break;
			case "down":
			case "up":
				// With no button given, button 0 is used. The command only changes the held state,
				// and the frame right after it is the one that sees the press or the release.
				Input.SetMouseButton(word.Length > 1 ? Number(word[1]) : 0, word[0] == "down");
				Application.Step();
				break;
			case "click":
				// A click takes three frames: one to move the pointer, one with the button down
				// and one with it up.
				Do("move " + word[1] + " " + word[2]);
				string button = word.Length > 3 ? word[3] : "0";
				Do("down " + button);
				Do("up " + button);
				break;
			case "key":
				Input.PressKey(word[1]);
				Application.Step();
				break;
			case "button":
				string name = string.Join(" ", word.Skip(1));
				// A press runs the button's action directly, with no pointer or raycast, and only
				// while its shows test holds; otherwise nothing runs and no frame passes.
				if (Scenes.buttons.TryGetValue(name, out var press) && press.shows())
				{
					press.click();
					Application.Step();
				}
				else
				{
					Console.WriteLine("no button " + name + " shows");
				}
				break;
			case "look":
				Look();
				break;
			default:
				Console.WriteLine("commands: wait S, move X Y, down [B], up [B], click X Y [B], key NAME, button NAME, look");
				break;
		}
	}

	static int Number(string word)
	{
		return (int)float.Parse(word);
	}

	/// <summary>
	/// Prints each active object that shows something: texts, image fills, fades, shown sprites and
	/// meshes with the screen point where a click hits them.
	/// </summary>
	static void Look()
	{
		Console.WriteLine("-- " + Application.loadedLevelName + " at " + Time.time.ToString("0.00") + " s, buttons: " + string.Join(", ", Scenes.buttons.Where(b => b.Value.shows()).Select(b => b.Key)));
		foreach (GameObject o in UnityEngine.Object.FindObjectsOfTypeAll(typeof(GameObject)).Cast<GameObject>().Where(o => o.activeInHierarchy))
		{
			string path = o.transform.parent == null ? o.name : o.transform.parent.name + "/" + o.name;
			Text text = o.GetComponent<Text>();
			if (text != null && text.enabled && text.text != "")
			{
				Color c = text.color;
				// Colour is printed only when some channel is below 1, so white text prints none
				// and a red (1, 0, 0) text prints colour 1,0,0.
				Console.WriteLine("  " + path + ": \"" + text.text.Replace("\n", "\\n") + "\"" + (c.r + c.g + c.b < 3f ? " colour " + c.r + "," + c.g + "," + c.b : ""));
			}
			Image image = o.GetComponent<Image>();
			if (image != null && image.enabled)
			{
				Console.WriteLine("  " + path + ": image fill " + image.fillAmount.ToString("0.00"));
			}
			CanvasGroup group = o.GetComponent<CanvasGroup>();
			if (group != null)
			{
				Console.WriteLine("  " + path + ": alpha " + group.alpha.ToString("0.00"));
			}
			Renderer shown = o.GetComponent<Renderer>();
			if (shown != null && shown.enabled && !(shown is LineRenderer))
			{
				SpriteRenderer sprite = shown as SpriteRenderer;
				Animation animation = o.GetComponent<Animation>();
				string what = sprite != null ? "sprite " + sprite.sprite?.name : "mesh" + (animation == null ? "" : animation.IsPlaying("walk") ? " walking" : " still");
				Console.WriteLine("  " + path + ": " + what + Where(o));
			}
		}
	}

	static string Where(GameObject o)
	{
		// Cameras are tried highest depth first, so a point seen by both the task camera (depth 1)
		// and the room camera is placed by the task camera.
		foreach (Camera camera in UnityEngine.Object.FindObjectsOfTypeAll(typeof(Camera)).Cast<Camera>().Where(c => c.gameObject.activeInHierarchy).OrderByDescending(c => c.depth))
		{
			Vector3 p = camera.WorldToScreenPoint(o.transform.position);
			if (p.x >= 0 && p.x <= camera.pixelWidth && p.y >= 0 && p.y <= camera.pixelHeight && p.z > 0)
			{
				RaycastHit hit;
				// Covered means the object has a collider, but a ray from its screen point through
				// every layer hits nothing or hits another object first; objects without a
				// collider are never marked covered.
				bool covered = o.GetComponent<Collider>() != null && (!Physics.Raycast(camera.ScreenPointToRay(p), out hit, float.MaxValue, ~0) || hit.transform != o.transform);
				return " at " + Math.Round(p.x) + "," + Math.Round(p.y) + (covered ? " (covered)" : "");
			}
		}
		return "";
	}
}
