// The start: plays the host's (Unity's) part for the game's scripts and no more. It builds scene 0
// and levels 1-5 in code from the real classes, starts in scene 0 and reads commands, one a line.
using System;
using UnityEngine;

public static class Game {
	/// <summary>
	/// One frame is a thirtieth of a second, the same rate at which wait turns seconds into frames,
	/// so game time and frame counts agree.
	/// </summary>
	const float FrameTime = 1f / 30;
	/// <summary>
	/// Index of the next button's screen cell; Build resets it for each scene, so the first button
	/// of every scene sits at x 0.
	/// </summary>
	static int buttons;

	/// <summary>
	/// Runs one command per line until input ends or a script calls Application.Quit, which sets
	/// the quit flag checked before each read.
	/// </summary>
	public static void Main() {
		Start(0);
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null) Run(line);
	}

	/// <summary>
	/// Resets quit and timeScale, statics that outlive a scene, so a second call in the same
	/// process starts clean. BuildScene must be set before Load, which calls it; the closing frame
	/// runs the new scene's Start methods before the first command.
	/// </summary>
	public static void Start(int level) {
		Application.quit = false;
		Time.timeScale = 1;
		Host.BuildScene = Build;
		Host.Load(level);
		Host.Frame(FrameTime);
	}

	public static void Run(string line) {
		// Splits at the first space only: 'tap level_1' gives command 'tap' and argument
		// 'level_1', an argument with spaces stays whole, and with no space the argument is empty.
		string[] words = line.Trim().Split(' ', 2);
		string argument = words.Length > 1 ? words[1] : "";
		// Looked up for every command, even those that ignore it; Find only sees active objects,
		// so a hidden button or a destroyed wolf gives null.
		GameObject target = GameObject.Find(argument);
		switch (words[0]) {
		case "tap":
			// A missing or hidden name, or one without a GUITexture, prints a message and runs no
			// frame.
			if (!target || !target.guiTexture) {
				Console.WriteLine("no button " + argument);
				break;
			}
			Rect inset = target.guiTexture.pixelInset;
			// Taps the inset's centre: the button in cell 2 has the inset (200, 0, 100, 100) and
			// is tapped at (250, 50).
			Vector3 centre = new Vector3(inset.x + inset.width / 2, inset.y + inset.height / 2, 0);
			// A tap lasts two frames, Began in one and Ended in the next at the same point;
			// touches are then emptied so later frames see no finger.
			Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = centre } };
			Host.Frame(FrameTime);
			Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = centre } };
			Host.Frame(FrameTime);
			Input.touches = new Touch[0];
			break;
		// Only escape is a known key; any other argument falls through to the unknown-command
		// message. The key counts as pressed for one frame.
		case "key" when argument == "escape":
			Input.keyDown = KeyCode.Escape;
			Host.Frame(FrameTime);
			Input.keyDown = KeyCode.None;
			break;
		// With no active object of that name, the line is reported as unknown. The Player turns
		// straight at the target, so the gun's raycast along its forward hits the first collider
		// on that line.
		case "aim" when target:
			Transform player = GameObject.Find("Player").transform;
			player.rotation = Quaternion.LookRotation(target.transform.position - player.position);
			break;
		case "wait":
			// Seconds become frames at 30 a second, rounded: 'wait 0.1' runs 3 frames and 'wait
			// 0.034' runs 1. The loop stops once the game quits; an argument that is not a number
			// makes float.Parse throw.
			for (int n = (int)Math.Round(float.Parse(argument) * 30); n > 0 && !Application.quit; n--) Host.Frame(FrameTime);
			break;
		case "show":
			Console.WriteLine("scene " + Application.loadedLevel + ", timeScale " + Time.timeScale + ", volume " + AudioListener.volume
				+ ", level_comp " + PlayerPrefs.GetInt("level_comp") + ", sound " + PlayerPrefs.GetInt("sound"));
			foreach (GameObject g in Host.scene) {
				if (!g.activeInHierarchy) continue;
				string shown = "  " + g.name + " " + g.transform.position;
				if (g.animation && g.animation.playing != null) shown += " playing " + g.animation.playing;
				if (g.guiText) shown += " text " + g.guiText.text;
				if (g.guiTexture && g.guiTexture.texture) shown += " texture " + g.guiTexture.texture.name;
				Console.WriteLine(shown);
			}
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
		}
	}

	static void Build(int level) {
		buttons = 0;
		// Every scene gets Camera, Admob and stats; of menues' six slots, scene 0 fills 1 and 5
		// and a level fills 2, 3 and 4.
		Make("Camera", 0, 0, null);
		GameObject admob = Make("Admob", 0, 0, null);
		admob.AddComponent<adsController>().bannerComponent = admob.AddComponent<GoogleMobileAdsDemoScript>();
		stats stats = Make("stats", 0, 0, null).AddComponent<stats>();
		stats.menues = new GameObject[6];
		// Two objects are named play, main's and the map's quick start; the map is hidden, so Find
		// gives main's until the map is shown.
		if (level == 0) {
			GameObject main = stats.menues[1] = Make("main", 0, 0, null);
			Control("play", main);
			Control("sound", main).no = 1;
			GameObject map = stats.menues[5] = Make("map", 0, 0, null);
			for (int i = 1; i <= 5; i++) {
				load_levels button = Button<load_levels>("level_" + i, map);
				button.level = i;
				button.unlocked = Texture("unlocked");
				button.locked = Texture("locked");
				button.click_sound = Clip("click");
			}
			Control("menu", map);
			play quickStart = Button<play>("play", map);
			quickStart.normalPlay = Texture("play_normal");
			quickStart.pressPlay = Texture("play_pressed");
			map.SetActiveRecursively(false);
			return;
		}
		// A level's Player carries the gun, its handler and the AS_Bullet that Shoot hands to each
		// hit handler; FPSCamera is made as its child.
		GameObject player = Make("Player", 0, 0, null);
		Gun gun = player.AddComponent<Gun>();
		gun.SoundFire = Clip("shot");
		player.AddComponent<GunHanddle>().CurrentGun = gun;
		player.AddComponent<AS_Bullet>();
		Make("FPSCamera", 0, 0, player);
		GameObject target = Make("target", 0, 0, null);
		target.tag = "target";
		target.AddComponent<GUIText>().text = "2";
		// Levels 1 to 4 get a marker object named after the level; level 5 gets none and sets
		// currentLevel instead.
		if (level < 5) Make("level_" + level, 0, 0, null);
		else stats.currentLevel = 5;
		// These HUD buttons have no panel, so they stay active; buttons was reset, so they take
		// cells 0 to 2.
		Control("fire", null);
		Control("zoom", null);
		Control("pause", null);
		stats.menues[2] = Panel("level_up", "map", "menu");
		stats.menues[3] = Panel("game_over", "retry", "menu");
		stats.menues[4] = Panel("pause_menu", "resume", "retry", "menu");

		// Each wolf hunts the prey that is its first waypoint. The STAGE stands 38 units from its wolf
		// and 6 from its Finish; the goats' Finish points lie far beyond their wolves' reach.
		GameObject goat = Animal("GOAT", -20, 50, "pointer", "angry2", "run", "getHit", "death");
		goat_react goatReact = goat.AddComponent<goat_react>();
		goatReact.waypoints = new[] { Finish(-20, -30) };
		goatReact.atteacked = Clip("attacked");
		GameObject stag = Animal("STAGE", 20, 50, "pointer", "idle1", "run", "getHit", "death");
		GameObject goat2 = Animal("GOAT", 40, 50, "pointer", "angry2", "run", "getHit", "death");
		// wolf_2 and wolf_3 share the second goat as prey; wolf_3 starts about 54 units from it,
		// (60, 100) to (40, 50).
		stats.wolves = new[] { Wolf(0, -20, 95, goat), Wolf(1, 20, 88, stag), Wolf(2, 40, 92, goat2), Wolf(3, 60, 100, goat2) };
		Grazing(stag, Finish(20, 44), stats.wolves[1]);
		Grazing(goat2, Finish(40, -30), stats.wolves[2]);

		AnimControler deer = Make("DEER", -40, 0, null).AddComponent<AnimControler>();
		deer.stop = 1;
		// The deer patrols three points 10 units apart: north of its start, then west, then south.
		deer.Points = new[] { Make("point_1", -40, 10, null), Make("point_2", -50, 10, null), Make("point_3", -50, 0, null) };
	}

	/// <summary>
	/// Every object stands at height 0, so the scene is flat. The parent is set only when one is
	/// given, since the Transform.parent setter fails on null.
	/// </summary>
	static GameObject Make(string name, float x, float z, GameObject parent) {
		GameObject made = new GameObject(name);
		made.transform.position = new Vector3(x, 0, z);
		if (parent) made.transform.parent = parent.transform;
		return made;
	}

	static Texture2D Texture(string name) => new Texture2D { name = name };
	static AudioClip Clip(string name) => new AudioClip { name = name };

	/// <summary>A button of its own cell on the screen, so that a touch hits it alone.</summary>
	static T Button<T>(string name, GameObject panel) where T : MonoBehaviour, new() {
		GameObject button = Make(name, 0, 0, panel);
		// Cell n spans x from 100n to 100n + 100: the fourth button made gets x 300 to 400.
		button.AddComponent<GUITexture>().pixelInset = new Rect(buttons++ * 100, 0, 100, 100);
		return button.AddComponent<T>();
	}

	/// <summary>
	/// Textures are named after the button plus _normal and _pressed; every control gets the same
	/// click and zoom clips, whatever its name.
	/// </summary>
	static btn_control Control(string name, GameObject panel) {
		btn_control button = Button<btn_control>(name, panel);
		button.normalPlay = Texture(name + "_normal");
		button.pressPlay = Texture(name + "_pressed");
		button.click_sound = Clip("click");
		button.zoom = Clip("zoom_in");
		button.zoomDelta = Clip("zoom_out");
		return button;
	}

	/// <summary>
	/// The buttons are made first, and hiding the panel recursively hides them too, so neither
	/// panel nor buttons can be found or tapped until shown.
	/// </summary>
	static GameObject Panel(string name, params string[] buttonNames) {
		GameObject panel = Make(name, 0, 0, null);
		foreach (string buttonName in buttonNames) Control(buttonName, panel);
		panel.SetActiveRecursively(false);
		return panel;
	}

	/// <summary>
	/// Host.Collide needs a Rigidbody in a pair, so an animal can register touching a Finish point,
	/// which has none. Clips are empty and added under the given names; Play reports any other name
	/// as missing.
	/// </summary>
	static GameObject Animal(string name, float x, float z, string tag, params string[] clips) {
		GameObject animal = Make(name, x, z, null);
		animal.tag = tag;
		animal.AddComponent<Collider>().radius = 1;
		animal.AddComponent<Rigidbody>();
		Animation animation = animal.AddComponent<Animation>();
		foreach (string clip in clips) animation.AddClip(new AnimationClip(), clip);
		return animal;
	}

	static GameObject Wolf(int index, float x, float z, GameObject prey) {
		// Wolves are tagged Enemy, their single waypoint is the prey's transform, and Status
		// starts them at 100 hp.
		GameObject wolf = Animal("wolf_" + index, x, z, "Enemy", "runBite", "standBite", "idleLookAround");
		wolf.AddComponent<wolf_controller>().waypoints = new[] { prey.transform };
		Hit_Body body = wolf.AddComponent<Hit_Body>();
		body.RootObject = wolf;
		body.Sound = Clip("impact");
		wolf.AddComponent<Status>();
		return wolf;
	}

	static void Grazing(GameObject prey, Transform finish, GameObject wolf) {
		others_controls grazing = prey.AddComponent<others_controls>();
		grazing.waypoints = new[] { finish };
		grazing.wolf = wolf;
		grazing.atteacked = Clip("attacked");
	}

	/// <summary>
	/// A Finish has a collider but no Rigidbody, so it touches only objects that have one, such as
	/// the animals, and never another Finish.
	/// </summary>
	static Transform Finish(float x, float z) {
		GameObject finish = Make("Finish", x, z, null);
		finish.tag = "Finish";
		finish.AddComponent<Collider>().radius = 1;
		return finish.transform;
	}
}
