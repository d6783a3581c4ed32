/*
 * Runs the game as a console program: each input line is either a menu button word or a frame
 * count with held keys, and the screen is printed again after every line that is accepted. Play
 * steps the engine one frame at a time and calls Lay whenever a frame ends with a level load, so
 * the layout always follows Application.loadedLevel. Screen reads the scene back as text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Does Unity's part: lays out each scene, feeds typed keys, steps frames and prints the screen.
public static class Game {
	/// <summary>
	/// Words a player may type on a menu scene; the tests expect start, credits, directions, menu
	/// and tutorial to reach levels 3, 1, 2, 0 and 11.
	/// </summary>
	static readonly Dictionary<string, System.Action<Menu>> buttons = new Dictionary<string, System.Action<Menu>> {
		{ "start", m => m.StartGame() }, { "credits", m => m.Credits() }, { "directions", m => m.Directions() },
		{ "menu", m => m.MenuScreen() }, { "tutorial", m => m.Tutorial() }
	};

	public static void Main() {
		Lay(Application.loadedLevel);
		System.Console.Write(Screen());
		// Reading stops at the end of input; a rejected line goes to the error stream and the
		// screen is not printed again.
		for (string line; (line = System.Console.ReadLine()) != null;) {
			if (Read(line)) System.Console.Write(Screen());
			else System.Console.Error.WriteLine("can't read: " + line);
		}
	}

	// A number of frames and the keys held in them ("40 D"), or on a menu scene a button's word.
	public static bool Read(string line) {
		string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		Menu menu = Object.FindObjectOfType<Menu>();
		// A button word counts only while a Menu is in the scene and the word stands alone on the
		// line; otherwise it falls through to the number parse and fails.
		if (menu != null && words.Length == 1 && buttons.ContainsKey(words[0])) {
			buttons[words[0]](menu);
			// One frame is stepped because a requested level only loads at the end of
			// Application.Frame.
			Play(1);
			return true;
		}
		// Key words must be exact KeyCode names, case included, so "40 d" or "40 1" is rejected; a
		// negative count parses but plays no frames.
		if (words.Length == 0 || !int.TryParse(words[0], out int frames) || !words.Skip(1).All(w => System.Enum.IsDefined(typeof(KeyCode), w))) return false;
		Play(frames, words.Skip(1).Select(System.Enum.Parse<KeyCode>).ToArray());
		return true;
	}

	/// <summary>
	/// The same keys are held on every frame, so GetKeyDown is true only on the first of them;
	/// pressing a key again needs a frame without it in between.
	/// </summary>
	public static void Play(int frames, params KeyCode[] keys) {
		for (int i = 0; i < frames; i++) {
			if (Application.Frame(keys)) Lay(Application.loadedLevel);
		}
	}

	public static string Screen() {
		StringBuilder screen = new StringBuilder("scene " + Application.loadedLevel + "\n");
		if (Object.FindObjectOfType<Menu>() != null) screen.AppendLine("buttons: " + string.Join(", ", buttons.Keys));
		Text hud = Object.FindObjectOfType<Text>();
		if (hud != null) screen.AppendLine(hud.text);
		Camera cam = Object.FindObjectOfType<Camera>();
		if (cam != null) screen.AppendLine("field of view " + cam.fieldOfView);
		foreach (GameObject g in Application.scene.Where(g => g.GetComponent<Collider2D>() != null)) {
			Vector3 p = g.transform.position;
			bool hidden = g.GetComponent<SpriteRenderer>()?.enabled == false;
			screen.AppendLine($"  {g.name} ({p.x:0.00}, {p.y:0.00}){(hidden ? " hidden" : "")}");
		}
		return screen.ToString();
	}

	// 0 to 2 are menus; every level (3 to 11) has the same layout.
	static void Lay(int level) {
		if (level < 3) {
			new GameObject("Menu").AddComponent<Menu>();
			return;
		}
		GameObject canvas = Place("Canvas", 0, 0, null);
		canvas.AddComponent<Canvas>();
		Place("Text", 0, 0, canvas.transform).AddComponent<Text>();
		Place("GUI", 0, 0, null).AddComponent<GUI>();
		Place("Respawn", 0, 1, null).tag = "Respawn";
		// The floor spans x -15 to 85 with its top at y 0, so a one-unit body resting on it sits
		// at y 0.5; the platform's top is at 3.75.
		Box("Floor", 35, -0.5f, 100, 1, "ground");
		Box("Platform", 6, 3.5f, 4, 0.5f, "ground").AddComponent<Ground>();
		for (int i = 0; i < 7; i++) Box("HealthPellet", 2 + i, 0.2f, 0.3f, 0.3f, "Untagged", true).AddComponent<HealthPellet>();
		Body(Box("Crate", 11, 0.4f, 0.8f, 0.8f, "Untagged")).AddComponent<PickUps>();
		Box("Cheese", 14, 0.2f, 0.3f, 0.3f, "Untagged", true).AddComponent<Cheese>();
		Enemy("Enemy", 22, 0.4f).AddComponent<EnemyAi>();
		GameObject spit = Body(Box("venom", 0, 0, 0.3f, 0.3f, "Untagged", true));
		spit.GetComponent<Rigidbody2D>().gravityScale = 0;
		spit.AddComponent<venom>();
		// Taken out of the scene, so it gets no physics or updates; Snake is given it as its venom
		// object.
		Application.scene.Remove(spit);
		Enemy("Snake", 44, 0).AddComponent<Snake>().venom = spit;
		Box("MouseHole", 66, 0.75f, 1, 1.5f, "Untagged", true).AddComponent<MouseHole>();
		// A mouse that survived the level load is reused, and only a scene without one gets a new
		// mouse.
		if (Object.FindObjectOfType<PlayerActions>() == null) Mouse();
	}

	static void Mouse() {
		GameObject mouse = Body(Box("Mouse", 0, 0, 1, 1, "Player"));
		SpriteRenderer sr = mouse.AddComponent<SpriteRenderer>();
		Place("Camera", 0, 0, mouse.transform).AddComponent<Camera>();
		Transform center = Place("center", 0, -0.55f, mouse.transform).transform;
		Transform end = Place("end", 0, -0.7f, mouse.transform).transform;
		PlayerActions pA = mouse.AddComponent<PlayerActions>();
		pA.sr = sr;
		pA.center = center;
		pA.end = end;
	}

	// Its sight line starts at child 0, just ahead of it.
	static GameObject Enemy(string name, float x, float eye) {
		GameObject enemy = Body(Box(name, x, 0.5f, 1, 1, "enemy"));
		// The box is 0.5 wide on each side of x, so the eye sits 0.4 beyond its left edge, outside
		// its own collider.
		Place("Eye", x - 0.9f, 0.5f + eye, enemy.transform);
		return enemy;
	}

	static GameObject Place(string name, float x, float y, Transform parent) {
		GameObject g = new GameObject(name);
		// The parent is set before the position, so x and y are world coordinates.
		g.transform.SetParent(parent);
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	static GameObject Box(string name, float x, float y, float w, float h, string tag, bool trigger = false) {
		GameObject g = Place(name, x, y, null);
		// Colliders here take their size from the transform's scale, so the scale is the box's
		// size.
		g.transform.localScale = new Vector3(w, h, 1);
		g.tag = tag;
		g.AddComponent<Collider2D>().isTrigger = trigger;
		return g;
	}

	static GameObject Body(GameObject g) {
		g.AddComponent<Rigidbody2D>();
		return g;
	}
}
