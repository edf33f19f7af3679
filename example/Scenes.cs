// The host's part, a stand-in for the engine's scene files: the two scenes built in code.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The two scenes, built in code as the scripts find and wire their objects; art is a named
/// placeholder. The room is seen from above: screen x is 500 + 25 x, screen y is 200 + 25 z. The
/// task panels lie apart around (100, 0, 0) under their own camera: screen x is 400 + 60 (x - 100),
/// screen y is 300 + 60 y.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Raycast masks are built from these: 1 &lt;&lt; FloorLayer is 256, the only layer given to
	/// the player's ray, and 1 &lt;&lt; IconLayer is 512, the only layer given to the station
	/// scripts. Everything else stays on layer 0.
	/// </summary>
	public const int FloorLayer = 8, IconLayer = 9;

	/// <summary>The UI buttons of the loaded scene: when each shows, and what a press calls.</summary>
	public static readonly Dictionary<string, (Func<bool> shows, Action click)> buttons = new Dictionary<string, (Func<bool>, Action)>();

	public static void Menu()
	{
		Console.WriteLine("scene SceneMenu");
		// Each scene build starts from an empty table, so the menu's buttons are gone once Default
		// is built, and the reverse.
		buttons.Clear();
		GameObject camera = Make("Main Camera");
		// The tag is what Camera.main looks for.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		Speaker(Make("Sounds"));
		Fade_script fade = Fade(Make("Fade"));
		MenuManager menu = Make("Menu").AddComponent<MenuManager>();
		menu.credits = Make("Credits", menu.transform);
		menu.credits.AddComponent<Image>();
		menu.credits.SetActive(false);
		Make("SaveObject", null, new Vector3(1f, 40f, 0f)).AddComponent<Dontdestroyonload>();

		// One press runs these three calls in this order within a single command, before the frame
		// that follows it.
		buttons["Play"] = (() => true, () => { menu.Play(); fade.Set_fade_to_visible(true); fade.Game_after_fade(); });
		buttons["Credits"] = (() => true, menu.Credits);
		buttons["Quit"] = (() => true, menu.Quit);
	}

	public static void Default()
	{
		Console.WriteLine("scene Default");
		buttons.Clear();
		// The camera looks straight down from 20 above. Size 12 on a 600 pixel high screen gives
		// 25 pixels a unit, so the player's start (-4, 0, 4) lands at screen (400, 300), the
		// centre.
		GameObject room = Make("Main Camera", null, new Vector3(-4f, 20f, 4f));
		room.tag = "MainCamera";
		room.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
		room.AddComponent<Camera>().orthographicSize = 12f;
		// Left at the default size 5, this camera gives 60 pixels a unit. Its depth 1 puts it
		// ahead of the room camera for the pointer's hits and for Look's placements.
		Camera panels = Make("Task Camera", null, new Vector3(100f, 0f, -10f)).AddComponent<Camera>();
		panels.depth = 1f;
		// The floor spans x from -13 to 6 and z from -6.5 to 15.5, which is screen x 175 to 650
		// and y 37.5 to 587.5; a ray outside that finds nothing on the floor layer.
		Box(Make("Floor", null, new Vector3(-3.5f, 0f, 4.5f)), FloorLayer, new Vector3(19f, 0.1f, 22f));

		// The player carries the day's managers.
		GameObject player = Make("Player", null, new Vector3(-4f, 0f, 4f));
		player.tag = "Player";
		// At 60 frames a second, a speed of 6 is 0.1 units, or 2.5 pixels, a frame.
		player.AddComponent<NavMeshAgent>().speed = 6f;
		Speaker(player);
		Character character = player.AddComponent<Character>();
		character.maskraycast = 1 << FloorLayer;
		GameManager game = player.AddComponent<GameManager>();
		EventManager events = player.AddComponent<EventManager>();
		Fade_script fade = player.AddComponent<Fade_script>();
		GameObject body = Body(player, "Body");
		character.rollingaudio = body.AddComponent<AudioSource>();

		Make("Help_Text").AddComponent<Text>();
		// This text starts disabled, so Look does not print it until something enables it.
		Make("Dayannonce_text").AddComponent<Text>().enabled = false;
		game.timerMax = 3600f;
		game.scoreMax = 40;
		game.s_chrono_transform = Label("Chrono s", "");
		game.chrono_transform = Label("Chrono", "");
		game.ms_chrono_transform = Label("Chrono ms", "");
		game.GoodJob_transform = Label("GoodJob", "Good job");
		game.Best_transform = Label("Best", "");
		game.day_transform = Label("Day", "");
		game.scorebarr_transform = Make("ScoreBar").transform;
		// The score bar starts empty; Look prints it as image fill 0.00.
		game.scorebarr_transform.gameObject.AddComponent<Image>().fillAmount = 0f;
		game.Normalchronocolor = new Color(1f, 1f, 1f);
		game.Lastchronocolor = new Color(1f, 0f, 0f);
		game.Winchronocolor = new Color(0f, 1f, 0f);
		// FadeImage's Image and CanvasGroup are wired into the Fade_script already on the player,
		// not into a new one.
		Fade(Make("FadeImage"), fade);
		game.PAUSE_canvas = Make("Pause").AddComponent<Canvas>();
		game.PAUSE_canvas.enabled = false;
		// The three pause buttons count as shown only while the pause canvas is enabled, which it
		// is not at the start.
		buttons["Resume"] = (() => game.PAUSE_canvas.enabled, game.Close_pause);
		buttons["Menu"] = (() => game.PAUSE_canvas.enabled, game.Gotomenu);
		buttons["Day one"] = (() => game.PAUSE_canvas.enabled, game.Gotodayone);

		// Tasks must run before Stations, because Stations reads events.AllTasks and takes
		// children 4 to 6 of it by index.
		Cup cup = Tasks(events, panels);
		Stations(events);

		GameObject boss = Make("Boss", null, new Vector3(5f, 0f, 15f));
		boss.AddComponent<NavMeshAgent>().speed = 3f;
		ScriptBoss scriptBoss = boss.AddComponent<ScriptBoss>();
		scriptBoss.bossmesh = Body(boss, "Boss body").GetComponent<SkinnedMeshRenderer>();
		scriptBoss.content_icon = Sprite(Make("Happy icon", boss.transform, new Vector3(5f, 2.5f, 15f)), "Happy").transform;
		scriptBoss.vener_icon = Sprite(Make("Angry icon", boss.transform, new Vector3(5f, 2.5f, 15f)), "Angry").transform;
		scriptBoss.target = Make("Boss target", null, new Vector3(-4f, 0f, 10f)).transform;
		// The boss's shake is pointed at the room camera's transform.
		boss.AddComponent<CameraShake>().camTransform = room.transform;

		GameObject shitDog = Make("ShitDog");
		events.ShitDog = shitDog;
		GameObject prefabs = Make("Prefabs");
		// Prefabs is inactive, so the Shit template under it takes no frames and no ray hits it
		// while it stays there.
		prefabs.SetActive(false);
		GameObject mess = Make("Shit", prefabs.transform);
		mess.AddComponent<LaunchTasks>().maskraycast = 1 << IconLayer;
		mess.AddComponent<Shit>();
		Icon(mess, "Mess");
		GameObject dog = Make("Dog", null, new Vector3(-4f, 0f, 0f));
		dog.AddComponent<NavMeshAgent>().speed = 2f;
		Body(dog, "Dog body");
		ScriptChien scriptDog = dog.AddComponent<ScriptChien>();
		scriptDog.shitToInstantiate = mess;
		scriptDog.parentGameObjectShit = shitDog;

		GameObject sbire = Make("Sbire", null, new Vector3(-12f, 0f, 15f));
		sbire.AddComponent<NavMeshAgent>().speed = 3f;
		Body(sbire, "Sbire body");
		ScriptMecChiant scriptSbire = sbire.AddComponent<ScriptMecChiant>();
		scriptSbire.target = player.transform;
		scriptSbire.cafeicon = Sprite(Make("Coffee icon", sbire.transform, new Vector3(-12f, 2.5f, 15f)), "Coffee").transform;
		events.sbire = sbire;
		cup.sbire = sbire;
		events.gameManager = game;
		events.timer = 3f;
	}

	/// <summary>"Tasks" holds the panels in the order the scripts count on; each script sits on a
	/// child of its panel, which it closes.</summary>
	static Cup Tasks(EventManager events, Camera camera)
	{
		GameObject tasks = Make("Tasks", null, new Vector3(100f, 0f, 0f));
		events.AllTasks = tasks;

		// The children of Tasks, in order, are SignTask 0, CleanTask 1, SortTask 2, MailTask 3,
		// RepareTask 4, CoffeeTask 5 and PhoneTask 6.
		GameObject sign = Panel(tasks, "SignTask", "Document", new Vector3(10f, 6f, 0.1f));
		// Panel returns the panel child, so its parent is the SignTask object itself.
		events.SignTask = sign.transform.parent.gameObject;
		SignTask signTask = sign.AddComponent<SignTask>();
		signTask.camera = camera;
		signTask.linematerial = new Material { name = "Ink" };
		// The two checks sit 1.5 units either side of the panel centre, at screen (310, 300) and
		// (490, 300).
		Make("Check 1", sign.transform, new Vector3(98.5f, 0f, 0f)).AddComponent<CheckSignature>().camera = camera;
		Make("Check 2", sign.transform, new Vector3(101.5f, 0f, 0f)).AddComponent<CheckSignature>().camera = camera;

		Panel(tasks, "CleanTask", "Stain", new Vector3(6f, 6f, 0.1f)).AddComponent<CleanTask>();

		// This task has no panel sprite or collider; its child Papers holds the script and the
		// papers.
		GameObject sort = Make("Papers", Make("SortTask", tasks.transform).transform);
		events.SortTask = sort.transform.parent.gameObject;
		SortTask sortTask = sort.AddComponent<SortTask>();
		sortTask.Images = sort;
		foreach (string paper in new[] { "Bleu 1", "Bleu 2", "Bleu 3", "Rouge 1", "Rouge 2", "Rouge 3" })
		{
			// With no position given, each paper starts at Papers' position (100, 0, 0), screen
			// (400, 300), so all six are stacked, each with a layer-0 box.
			DragPicture drag = Box(Sprite(Make(paper, sort.transform), paper), 0, new Vector3(2f, 2.5f, 0.05f)).AddComponent<DragPicture>();
			drag.camera = camera;
			drag.category = paper.StartsWith("Bleu") ? SortTask.Category.E_ONE : SortTask.Category.E_TWO;
		}

		GameObject mail = Make("Mail", Make("MailTask", tasks.transform).transform);
		events.MailTask = mail.transform.parent.gameObject;
		mail.AddComponent<MailTask>().Text_transform = Label("Mail text", "", mail.transform);

		GameObject printer = Panel(tasks, "RepareTask", "Printer", new Vector3(6f, 6f, 0.1f));
		printer.AddComponent<CameraShake>();
		RepareTask repare = printer.AddComponent<RepareTask>();
		repare.nbrHitMin = 3;
		repare.nbrHitMax = 6;

		GameObject coffee = Make("CoffeeTask", tasks.transform);
		// The machine sits at screen (310, 300); the cup below sits at (550, 300).
		GameObject machine = Box(Sprite(Make("Machine", coffee.transform, new Vector3(98.5f, 0f, 0f)), "Machine idle"), 0, new Vector3(3f, 4f, 0.1f));
		CoffeeTask coffeeTask = machine.AddComponent<CoffeeTask>();
		// Images[0] is the very sprite the renderer shows, followed by the brewing sprite and then
		// the ready one; the phone below follows the same pattern.
		coffeeTask.Images.AddRange(new[] { machine.GetComponent<SpriteRenderer>().sprite, new Sprite { name = "Machine brewing" }, new Sprite { name = "Machine ready" } });
		coffeeTask.cup = Box(Sprite(Make("Cup", coffee.transform, new Vector3(102.5f, 0f, 0f)), "Cup"), 0, new Vector3(1.5f, 1.5f, 0.1f));
		Cup cup = coffeeTask.cup.AddComponent<Cup>();
		cup.coffeeTask = coffeeTask;
		coffeeTask.cup.SetActive(false);

		GameObject phone = Panel(tasks, "PhoneTask", "Phone", new Vector3(4f, 4f, 0.1f));
		phone.AddComponent<PhoneTask>().Images.AddRange(new[] { phone.GetComponent<SpriteRenderer>().sprite, new Sprite { name = "Phone call" }, new Sprite { name = "Phone hang up" } });

		// Tasks are hidden only after all their scripts are added. No frame has run yet, so those
		// scripts get no Awake until something shows them.
		for (int i = 0; i < tasks.transform.childCount; i++)
		{
			tasks.transform.GetChild(i).gameObject.SetActive(false);
		}
		return cup;
	}

	/// <summary>The stations stay hidden until EventManager shows them; each icon is child 0.</summary>
	static void Stations(EventManager events)
	{
		GameObject tasks = events.AllTasks;
		events.objectMinigame = Make("Desks");
		events.Icon_Mail = new Sprite { name = "Icon_Mail" };
		events.Icon_Papers = new Sprite { name = "Icon_Papers" };
		events.Icon_Sign = new Sprite { name = "Icon_Sign" };
		Station("Desk 1", events.objectMinigame, new Vector3(-10f, 0f, 12f), "Desk", tasks, null);
		Station("Desk 2", events.objectMinigame, new Vector3(-10f, 0f, 4f), "Desk", tasks, null);
		Station("Desk 3", events.objectMinigame, new Vector3(-10f, 0f, -4f), "Desk", tasks, null);
		// Child 4 is RepareTask, 5 is CoffeeTask and 6 is PhoneTask; the three desks above get
		// null instead of a task.
		events.objectRepareMinigame = Station("Printer", null, new Vector3(4f, 0f, 12f), "Icon_Printer", tasks, tasks.transform.GetChild(4).gameObject);
		events.objectCoffeeMinigame = Station("Coffee machine", null, new Vector3(4f, 0f, -4f), "Icon_Coffee", tasks, tasks.transform.GetChild(5).gameObject);
		events.objectPhoneMinigame = Station("Phone", null, new Vector3(-2f, 0f, 13f), "Icon_Phone", tasks, tasks.transform.GetChild(6).gameObject);

		events.objectPrisonerMinigame = Make("Prisoners");
		foreach (Vector3 at in new[] { new Vector3(4f, 0f, 4f), new Vector3(-4f, 0f, -5f) })
		{
			GameObject prisoner = Make("Prisoner", events.objectPrisonerMinigame.transform, at);
			prisoner.AddComponent<PrisonerTask>().maskraycast = 1 << IconLayer;
			Icon(prisoner, "Icon_Prisoner");
			prisoner.SetActive(false);
		}

		GameObject bin = Make("Bin", null, new Vector3(-2f, 0f, -6f));
		bin.AddComponent<BenneTask>().maskraycast = 1 << IconLayer;
		Icon(bin, "Icon_Bin");
		// The bin is not kept on events; each rubbish below holds it instead.
		bin.SetActive(false);
		events.objectTrashMinigame = Make("Rubbish");
		// Both fields hold the same object.
		events.AllTrashs = events.objectTrashMinigame;
		foreach (Vector3 at in new[] { new Vector3(-6f, 0f, 8f), new Vector3(0f, 0f, -2f) })
		{
			GameObject rubbish = Make("Rubbish", events.objectTrashMinigame.transform, at);
			TrashTask trash = rubbish.AddComponent<TrashTask>();
			trash.maskraycast = 1 << IconLayer;
			trash.objectBenneMinigame = bin;
			Icon(rubbish, "Icon_Rubbish");
			rubbish.SetActive(false);
		}
	}

	static GameObject Station(string name, GameObject parent, Vector3 at, string icon, GameObject tasks, GameObject task)
	{
		GameObject station = Make(name, parent == null ? null : parent.transform, at);
		LaunchTasks launch = station.AddComponent<LaunchTasks>();
		launch.minigames = tasks;
		launch.minigameToLaunch = task;
		launch.maskraycast = 1 << IconLayer;
		Icon(station, icon);
		// It is hidden after its icon is added, so the icon child is hidden with it.
		station.SetActive(false);
		return station;
	}

	/// <summary>Placed at its parent unless told where.</summary>
	static GameObject Make(string name, Transform parent = null, Vector3? at = null)
	{
		GameObject o = new GameObject(name);
		o.transform.SetParent(parent);
		// The position is the given point if there is one, else the parent's position, else the
		// origin; it is set after parenting.
		o.transform.position = at ?? (parent == null ? Vector3.zero : parent.position);
		return o;
	}

	static GameObject Box(GameObject o, int layer, Vector3 size)
	{
		// Raycast checks the layer of the object that owns the collider, so the layer goes on that
		// same object.
		o.layer = layer;
		o.AddComponent<BoxCollider>().size = size;
		return o;
	}

	static GameObject Sprite(GameObject o, string art)
	{
		o.AddComponent<SpriteRenderer>().sprite = new Sprite { name = art };
		return o;
	}

	static GameObject Icon(GameObject station, string art)
	{
		Vector3 at = station.transform.position;
		// The icon child sits 1.5 above the ground at the station's x and z, on IconLayer, so it
		// is what the station scripts' masked rays can hit.
		return Box(Sprite(Make(station.name + " icon", station.transform, new Vector3(at.x, 1.5f, at.z)), art), IconLayer, new Vector3(1.6f, 1.6f, 0.2f));
	}

	/// <summary>A task panel under "Tasks" and the child that shows it.</summary>
	static GameObject Panel(GameObject tasks, string name, string art, Vector3 size)
	{
		// This makes two objects: the task, under Tasks with the given name, and its panel child,
		// whose name has Task replaced by " panel" ("SignTask" gives "Sign panel"). The panel
		// child carries the art and a layer-0 box.
		return Box(Sprite(Make(name.Replace("Task", " panel"), Make(name, tasks.transform).transform), art), 0, size);
	}

	static GameObject Body(GameObject o, string name)
	{
		GameObject body = Make(name, o.transform);
		body.AddComponent<Animation>();
		// With these two components, Look prints this child as a mesh, walking or still.
		body.AddComponent<SkinnedMeshRenderer>();
		return body;
	}

	static Transform Label(string name, string text, Transform parent = null)
	{
		GameObject o = Make(name, parent);
		o.AddComponent<Text>().text = text;
		return o.transform;
	}

	static void Speaker(GameObject o)
	{
		Playsound sounds = o.AddComponent<Playsound>();
		sounds.audiosource = o.AddComponent<AudioSource>();
		// Every public AudioClip field of Playsound gets a clip named after the field, so each
		// sound played prints "sound" followed by that field's name.
		foreach (var field in typeof(Playsound).GetFields())
		{
			if (field.FieldType == typeof(AudioClip))
			{
				field.SetValue(sounds, new AudioClip { name = field.Name });
			}
		}
	}

	static Fade_script Fade(GameObject o, Fade_script fade = null)
	{
		// A Fade_script passed in is reused; otherwise one is added to o. Either way, the Image
		// and CanvasGroup go on o.
		fade = fade ?? o.AddComponent<Fade_script>();
		fade.spritefade = o.AddComponent<Image>();
		fade.imagefade = o.AddComponent<CanvasGroup>();
		return fade;
	}
}
