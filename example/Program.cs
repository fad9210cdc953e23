// The start: it builds the objects the scene holds, then does the engine's part (see README.md).
using System;
using System.Linq;
using UnityEngine;

public static class Program {
	static void Main() {
		Build();
		// Commands run in order; all but wait, show and rejected lines end with one Engine.Frame,
		// so their effects settle before the next line is read.
		for (string line; (line = Console.ReadLine()) != null;) Run(line);
	}

	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null) {
		GameObject g = new GameObject(name);
		// A null parent leaves the object at the root, where its local position is also its world
		// position.
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static GameObject Animation(string name) {
		GameObject g = Make(name);
		g.renderer.enabled = false;
		return g.AddComponent<MAnimatedSprite>().gameObject;
	}

	static GameObject Button(string name) {
		GameObject g = Make(name);
		g.AddComponent<MSprite>().src = "img/" + name;
		return g.AddComponent<IButton>().gameObject;
	}

	public static void Build() {
		// Clearing the static object list, the pending invokes and coroutines and the clock lets
		// Build run again, as each test does.
		Engine.Clear();
		Screen.width = 960;
		Screen.height = 640;
		GameObject app = Make("Main Camera");
		Camera.main = app.AddComponent<Camera>();
		app.AddComponent<MApplication>().viewArea = new Rect(0, 0, 960, 640);
		// The world area keeps the screen's aspect: 15 by 10 units against 960 by 640 pixels, both
		// 1.5.
		MApplication.instance.worldViewArea = new Rect(-7.5f, -5, 15, 10);
		app.AddComponent<MScene>();
		foreach (string s in "PhotoSound ZernaSound CoffeMachineSound NalivanieSound UpSnd DownSnd".Split(' '))
			Make(s).AddComponent<MSound>();
		Game game = app.AddComponent<Game>();
		game.obj = new[] { Make("obj0"), Make("obj1"), Make("obj2"), Make("obj3"), Animation("pour"), Make("machine"), Make("cup") };
		// Machine and cup get sprites with no src, so the cup reads null until a script sets one.
		game.obj[5].AddComponent<MSprite>();
		game.obj[6].AddComponent<MSprite>();
		game.b = Animation("steam");
		game.c = Animation("milk");
		game.d = Animation("empty");
		Button("coffee_off");
		// The milk button starts with its collider off, so taps on it are ignored until something
		// enables it.
		Button("milk_off").collider2D.enabled = false;
		GameObject next = Make("NextBtn");
		next.renderer.enabled = next.collider2D.enabled = false;
		Make("grinder", 3, 2).AddComponent<CollisionCoffeScript>();
		for (int i = 1; i <= 4; i++) {
			// Bean i starts at x = 1.5i - 6, so beans1 to beans4 sit at -4.5, -3, -1.5 and 0, all
			// at y -3.
			GameObject beans = Make("beans" + i, i * 1.5f - 6, -3);
			beans.AddComponent<MSprite>().src = "img/beans";
			beans.AddComponent<DragAndDrop5>().tool = beans;
			// Each bean holds a child named coffe; Find returns the first match, so commands
			// naming coffe reach the one under beans1.
			Make("coffe", 0, 0.5f, 0, beans);
		}
		Make("PhotoBtn").AddComponent<Btn_Photo>().netPhoto = Enumerable.Range(0, 6).Select(i => Make("netPhoto" + i)).ToArray();
		Make("blur").AddComponent<PlaneScreen>().renderer.bounds.size = new Vector3(10, 10);
		Engine.Frame();
	}

	public static void Run(string line) {
		string[] w = line.Split(' ');
		GameObject g = GameObject.Find(w.ElementAtOrDefault(1)), other = GameObject.Find(w.ElementAtOrDefault(2));
		// && binds tighter than ||: down, drag, up, enter and show need the first object, and
		// enter also needs the second.
		if (g == null && "down drag up enter show".Split(' ').Contains(w[0]) || w[0] == "enter" && other == null) {
			Console.WriteLine("no such object: " + line);
			return;
		}
		switch (w[0]) {
		case "down": case "drag": case "up":
			// Coordinates are screen pixels and optional; without them the previous mouse position
			// stays.
			if (w.Length > 3) Input.mousePosition = new Vector3(float.Parse(w[2]), float.Parse(w[3]));
			// Mouse messages reach an object only while its collider is on.
			if (g.collider2D.enabled) g.SendMessage(w[0] == "down" ? "OnMouseDown" : w[0] == "up" ? "OnMouseUp" : "OnMouseDrag");
			break;
		case "enter":
			if (g.collider2D.enabled && other.collider2D.enabled) g.SendMessage("OnTriggerEnter2D", other.collider2D);
			break;
		case "wait":
			// Seconds become frames: "wait 1.5" runs 1.5 / 0.0625 = 24 frames, and no extra frame
			// follows.
			for (int i = 0; i < Math.Round(float.Parse(w[1]) / Time.deltaTime); i++) Engine.Frame();
			return;
		case "blur":
			if (w[1] == "refresh") GameObject.Find("blur").GetComponent<PlaneScreen>().refreshBlur();
			else PlaneScreen.showBlur = w[1] == "on";
			break;
		case "panel":
			GameObject panel = Make("panel", 2, 1, -2);
			confirmPannelScript script = panel.AddComponent<confirmPannelScript>();
			script.closeBtn = Make("closeBtn", 0, -1, 0, panel).AddComponent<MButton>();
			script.textLabel = Make("label", 0, 0, 0, panel).AddComponent<MLabel>();
			// The text is the rest of the line after "panel", so "panel Hello you" gives "Hello
			// you".
			script.text = line[5..].Trim();
			break;
		case "show":
			Transform t = g.transform;
			Console.WriteLine($"{g.name} position {t.position} scale {t.localScale} rotation {t.eulerAngles.z:0.##} shown {g.renderer.enabled} tappable {g.collider2D.enabled}"
				+ $" sprite {g.GetComponent<MSprite>()?.src} label {g.GetComponent<MLabel>()?.text}" + string.Concat(g.renderer.material.textures.Select(p => $" {p.Key} {p.Value.width}x{p.Value.height}")));
			return;
		default:
			Console.WriteLine("unknown command: " + line);
			return;
		}
		Engine.Frame();
	}
}
