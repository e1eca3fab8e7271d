// The start: does the engine's part for this game. It builds the menu and every level in code, as
// there are no scene files, and runs frames from the commands typed on standard input (see README).
using System;
using System.Linq;
using UnityEngine;

public static class Game {
	public static void Main() {
		Begin();
		string line;
		// The loop ends at the end of input or once a frame has set Engine.quit, as
		// Application.Quit does; a quit during a wait also stops the rest of its frames.
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Run(line);
		}
		if (Engine.quit) {
			Console.WriteLine("quit");
		}
	}
	/// <summary>Loads the menu as the game's first scene.</summary>
	public static void Begin() {
		// The order of these names is the level order: Application.LoadLevel(int) picks by index
		// and loadedLevel returns the index, so menu is 0 and levelOne is 1.
		Engine.levels = "menu levelOne levelTwo levelThree levelFour levelFive levelSix levelSeven levelEight levelNine levelTen levelEleven levelTwelve".Split(' ');
		Engine.build = Build;
		Engine.quit = false;
		// LoadLevel only marks the name as pending; the zero-length Frame that follows clears the
		// scene and calls Build("menu") without advancing time.
		Application.LoadLevel("menu");
		Engine.Frame(0);
	}
	/// <summary>One typed command; each runs one frame but wait and show.</summary>
	public static void Run(string line) {
		// Runs of spaces are dropped, so an empty line gives FirstOrDefault null and lands in
		// default; a missing or non-numeric argument makes w[1] or float.Parse throw.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w.FirstOrDefault()) {
			// A click sets down, then falls into drag for held and the position; after this
			// command's frame, Engine.Frame turns held into up, so the release shows in the next
			// command's frame.
			case "click":
				Input.down = true;
				goto case "drag";
			case "drag":
				Input.held = true;
				Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
				break;
			case "touch":
				// The touch replaces any earlier ones, lasts this one frame and leaves
				// mousePosition as it was.
				Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(float.Parse(w[1]), float.Parse(w[2])) } };
				break;
			case "key":
				// Kept as typed, while GetKey(KeyCode.Escape) looks for the lowercase name, so
				// escape must be typed in lowercase.
				Input.keys.Add(w[1]);
				break;
			case "hit":
				// An unknown name prints a message and runs no frame; the contact is delivered in
				// the Frame below.
				GameObject a = Find(w[1]), b = Find(w[2]);
				if (a == null || b == null) {
					Console.WriteLine("no such object");
					return;
				}
				Engine.contacts.Add((a, b));
				break;
			case "wait":
				// Rounded to whole 1/60 s frames: wait 1.4 gives 84 frames, wait 0.9 gives 54.
				for (int i = 0; i < Math.Round(double.Parse(w[1]) * 60) && !Engine.quit; i++) {
					Engine.Frame(1 / 60.0);
				}
				return;
			case "show":
				// Runs Awake and Start for scripts added since the last frame, so the listing
				// shows their effect without a frame passing.
				Engine.StartScripts();
				Engine.scene.ForEach(g => Console.WriteLine(Describe(g)));
				return;
			default:
				Console.WriteLine("commands: click X Y, drag X Y, touch X Y, key K, hit A B, wait S, show");
				return;
		}
		Engine.Frame(1 / 60.0);
	}
	public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.name == name);
	/// <summary>
	/// One line per object, such as "ball tag Player at (-3.0, 2.0, 0.0) shown solid"; each part is
	/// left out when the component is absent.
	/// </summary>
	static string Describe(GameObject g) {
		var collider = g.collider2D;
		var tile = g.GetComponent<GUITexture>();
		return g.name + " tag " + g.tag + " at " + g.transform.position
			+ (g.renderer == null ? "" : g.renderer.enabled ? " shown" : " hidden")
			+ (collider == null ? "" : !collider.enabled ? " collider off" : collider.isTrigger ? " trigger" : " solid")
			+ (g.GetComponent<TextMesh>() is TextMesh text ? " text " + text.text : "")
			+ (tile == null ? "" : $" rect {tile.pixelInset.x},{tile.pixelInset.y} {tile.pixelInset.width}x{tile.pixelInset.height} alpha {tile.color.a}");
	}
	/// <summary>
	/// A null trigger adds no collider, so Physics2D.Raycast can never find the object; false gives
	/// a solid collider and true a trigger.
	/// </summary>
	static GameObject Obj(string name, string tag, float x, float y, bool shown = true, bool? trigger = null) {
		var g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, 0);
		g.AddComponent<Renderer>().enabled = shown;
		if (trigger != null) {
			g.AddComponent<Collider2D>().isTrigger = trigger.Value;
		}
		return g;
	}
	/// <summary>A piece prefab: not in the scene until a spawn button copies it there.</summary>
	static GameObject Piece(string name) {
		var piece = Obj(name, "movables", 0, 0, true, false);
		piece.AddComponent<moveablesScript>();
		// The constructor had added it to the scene; outside it, its script gets no Awake or
		// Update and FindGameObjectsWithTag skips it, so only Instantiate's copies play.
		Engine.scene.Remove(piece);
		return piece;
	}
	/// <summary>
	/// The menu: twelve tiles, three to a row from the top, tile 1 opaque. Every level: the same
	/// plain layout around a clear origin, where pieces spawn; levelOne adds the tutorial hints.
	/// </summary>
	static void Build(string level) {
		Console.WriteLine("level " + level);
		if (level == "menu") {
			var menu = new GameObject("menuCam").AddComponent<menuCamController>();
			for (int i = 0; i < 12; i++) {
				var tile = new GameObject("tile" + (i + 1)).AddComponent<GUITexture>();
				// Tile 5 (i 4) sits in column 1, row 1, at 400,1100, and tile 1 covers x 60 to 360
				// and y 1500 to 1800.
				tile.pixelInset = new Rect(60 + i % 3 * 340, 1500 - i / 3 * 400, 300, 300);
				tile.color = new Color(1, 1, 1, i == 0 ? 1 : 0.3f);
				typeof(menuCamController).GetField("lvl" + (i + 1)).SetValue(menu, tile);
			}
			return;
		}
		// With 100 pixels a unit around the screen centre 540,960, world -3,-7 (spawnBouncy) is
		// clicked at pixel 240,260.
		var master = new GameObject("gameMaster").AddComponent<gameMasterScript>();
		master.allowedBalls = 3;
		master.buttonText = Obj("counter", "Untagged", -4, 8).AddComponent<TextMesh>();
		master.theMenu = Obj("theMenu", "Untagged", 0, 4, false);
		master.pauseTxt = Obj("pauseTxt", "Untagged", 0, 6, false);
		// Hidden, yet their solid colliders are enabled, so a raycast still finds them.
		master.quitMenu = Obj("closeButton", "closeTheMenu", -3, 5, false, false);
		master.backToLvl = Obj("backButton", "backToLvl", 3, 5, false, false);
		master.bouncyBox = Piece("bouncy");
		master.bounceRightAngle = Piece("rightAngle");
		master.bounceLeftAngle = Piece("leftAngle");
		Obj("restartButton", "restart", 2, 8, true, false);
		Obj("pauseButton", "pauseButton", 4, 8, true, false);
		Obj("startBox", "startBox", 0, -5, true, false);
		var spawnBouncy = Obj("spawnBouncy", "spawnBouncey", -3, -7, true, false);
		Obj("spawnRight", "spawnRight", 0, -7, true, false);
		Obj("spawnLeft", "spawnLeft", 3, -7, true, false);
		var ball = Obj("ball", "Player", -3, 2, true, false);
		ball.AddComponent<AudioSource>();
		var player = ball.AddComponent<playerScript>();
		player.crashSound = new AudioClip { name = "crash" };
		player.yaySound = new AudioClip { name = "yay" };
		Obj("goal1", "goal", 2, 2, true, true);
		Obj("goal2", "goal", -2, -3, true, true);
		Obj("failZone", "Untagged", 0, -9, false, true).AddComponent<newGameScript>();
		if (level == "levelOne") {
			var tutorial = new GameObject("tutorial").AddComponent<tutorialScript>();
			tutorial.textOne = Obj("hint1", "Untagged", 0, 7);
			tutorial.textTwo = Obj("hint2", "Untagged", 0, 7, false);
			tutorial.textThree = Obj("hint3", "Untagged", 0, 7, false);
			tutorial.spawny = spawnBouncy;
			tutorial.theBall = ball;
		}
	}
}
