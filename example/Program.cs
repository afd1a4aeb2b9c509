// The start: does the engine host's part and no more. It builds the main menu (scene 0) and the
// level (scene 1) in code, wiring what Unity's inspector would, runs frames of 0.02 s and takes
// one typed command a line from standard input (see README.md).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Seconds of game time in one simulated frame; Wait turns seconds into frames with it, so
	/// "wait 1" runs 50 frames and "wait 0.1" runs 5.
	/// </summary>
	public const float frame = 0.02f;

	public static void Main ()
	{
		Start ();
		string line;
		// Reading stops at the end of standard input, or once a command has made the game call
		// Application.Quit, which sets quitted.
		while (!Application.quitted && (line = Console.ReadLine ()) != null)
			Run (line);
	}

	// A fresh launch: the scripts' static fields are back at their defaults, then the menu loads.
	public static void Start ()
	{
		// Every non-constant static field of every MonoBehaviour subclass in the scripts' assembly
		// goes back to its default (false, zero or null), so flags such as GameManager.next and
		// lvlcomplete do not carry over from an earlier Start in the same process, as repeated
		// launches in one run need.
		foreach (var t in typeof (MM_Manager).Assembly.GetTypes ().Where (t => t.IsSubclassOf (typeof (MonoBehaviour))))
			foreach (var f in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where (f => !f.IsLiteral))
				f.SetValue (null, f.FieldType.IsValueType ? Activator.CreateInstance (f.FieldType) : null);
		// A finished or failed level leaves timeScale at 0, which would make every later frame
		// last no time.
		Time.timeScale = 1;
		AudioListener.pause = Application.quitted = false;
		Engine.scenes = new Action[] { Menu, Level };
		// Loading scene 0 also runs one zero-length frame, so the menu scripts' Start methods have
		// run before the first command.
		Engine.Load (0);
	}

	public static void Run (string line)
	{
		// "key space 1" gives the words key, space and 1; runs of spaces are dropped.
		var w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		string a = w.ElementAtOrDefault (1);
		// n is the last word as a number, or 0 when it does not parse, so "wait" alone or "key
		// space" without seconds runs no frame at all.
		float.TryParse (w.Last (), out float n);
		switch (w [0]) {
		case "click": Click (a); break;
		// The key is added inside the frame's input step, and Step clears Input.down at its end,
		// so only that one frame's Update sees the press.
		case "key" when a == "escape": Engine.Step (frame, () => Input.down.Add (KeyCode.Escape)); break;
		// Space stays held for every frame of the wait (for "key space 1", 50 frames) and is
		// released after.
		case "key" when a == "space": Input.held.Add (KeyCode.Space); Wait (n); Input.held.Clear (); break;
		// One moved touch for one frame, with its x delta taken from the last word: "drag 100"
		// gives (100, 0, 0).
		case "drag": Engine.Step (frame, () => Input.touches.Add (new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector3 (n, 0, 0) })); break;
		case "enter": Enter (a, w.ElementAtOrDefault (2)); break;
		case "wait": Wait (n); break;
		// This case must stay above the next one, which would otherwise take a bare "show" with a
		// null name.
		case "show" when a == null: ShowScene (); break;
		case "show": Show (a); break;
		case "prefs": foreach (var p in PlayerPrefs.All ()) Console.WriteLine (p.Key + "=" + p.Value); break;
		default: Console.WriteLine ("unknown command: " + line); break;
		}
	}

	static void Wait (float seconds)
	{
		// Rounding absorbs float error: 0.1 / 0.02 comes out near 5 rather than exactly 5, and
		// rounds to 5 frames.
		for (int i = 0; i < Math.Round (seconds / frame); i++) Engine.Step (frame);
	}

	// The active object of that name, else an inactive one.
	static GameObject Named (string name)
	{
		// false sorts before true and OrderBy keeps creation order among equals, so of the level's
		// two "home" buttons the one under the open panel wins, and with both panels closed the
		// first created.
		return Engine.objects.Where (o => o.name == name).OrderBy (o => !o.activeInHierarchy).FirstOrDefault ();
	}

	static void Click (string name)
	{
		var g = Named (name);
		var s = g?.GetComponent<Selectable> ();
		if (g == null) Console.WriteLine ("no object named " + name);
		else if (!g.activeInHierarchy) Console.WriteLine (name + " is inactive");
		else if (s == null || !s.interactable) Console.WriteLine (name + " is not an interactable button");
		else Engine.Step (frame, () => {
			EventSystem.current.currentSelectedGameObject = g;
			// The toggle flips before its handler runs, so the handler reads the new state.
			if (s is Toggle t) t.isOn = !t.isOn;
			s.onClick ();
		});
	}

	// A and B may be names or tags of active objects with colliders; each gets the other's.
	static void Enter (string a, string b)
	{
		var ga = Touching (a);
		var gb = Touching (b);
		// When both are missing, the message names a, which is checked first.
		if (ga == null || gb == null) Console.WriteLine ("no active collider named or tagged " + (ga == null ? a : b));
		else Engine.Step (frame, () => {
			// Each side's scripts get OnTriggerEnter with the other side's collider; Send skips
			// any script without that method.
			foreach (var (self, other) in new[] { (ga, gb), (gb, ga) })
				foreach (var m in self.components.OfType<MonoBehaviour> ()) Engine.Send (m, "OnTriggerEnter", other.GetComponent<Collider> ());
		});
	}

	static GameObject Touching (string n)
	{
		// Unlike Named, only active objects with a collider count, and the first in scene order
		// wins; in the level the tag "Player" matches only the one active vehicle.
		return Engine.objects.FirstOrDefault (o => (o.name == n || o.tag == n) && o.activeInHierarchy && o.GetComponent<Collider> () != null);
	}

	static void ShowScene ()
	{
		Console.WriteLine ("scene " + Engine.loaded);
		foreach (var o in Engine.objects.Where (o => o.activeInHierarchy))
			Console.WriteLine (o.name + (o.GetComponent<Text> () is Text t ? ": " + t.text : ""));
		Console.WriteLine ("audio paused: " + AudioListener.pause);
	}

	static void Show (string name)
	{
		var g = Named (name);
		if (g == null) { Console.WriteLine ("no object named " + name); return; }
		Console.WriteLine (name + ": " + (g.activeInHierarchy ? "active" : "inactive"));
		if (g.GetComponent<Text> () is Text t) Console.WriteLine ("text=" + t.text);
		if (g.GetComponent<Selectable> () is Selectable s) Console.WriteLine ("interactable=" + s.interactable);
		if (g.GetComponent<Toggle> () is Toggle tg) Console.WriteLine ("isOn=" + tg.isOn);
		// Animator integers print in key order; with no Animator the empty list prints nothing.
		foreach (var i in g.GetComponent<Animator> ()?.integers.ToList () ?? new ()) Console.WriteLine (i.Key + "=" + i.Value);
		Console.WriteLine ("position=" + g.transform.position + "\nrotation=" + g.transform.eulerAngles);
		if (g.GetComponent<Rigidbody> () is Rigidbody r) Console.WriteLine ("velocity=" + r.velocity + "\nmass=" + r.mass);
		if (g.GetComponent<AudioSource> () is AudioSource au) Console.WriteLine ("playing=" + au.isPlaying);
	}

	static GameObject Obj (string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		var g = new GameObject (name) { activeSelf = active, tag = tag };
		// Parenting decides activity: an inactive parent makes each child inactive in the
		// hierarchy.
		if (parent != null) g.transform.SetParent (parent.transform);
		return g;
	}

	static GameObject Button (string name, GameObject parent, Action onClick, bool active = true)
	{
		var g = Obj (name, parent, active);
		g.AddComponent<Button> ().onClick = onClick;
		return g;
	}

	static GameObject Trigger (string name, string tag = "Untagged")
	{
		var g = Obj (name, null, true, tag);
		g.AddComponent<Collider> ();
		return g;
	}

	static T Add<T> (string name, GameObject parent = null) where T : Component, new()
	{
		return Obj (name, parent).AddComponent<T> ();
	}

	// The showroom's and the level's four vehicles: vehicle 0 is active.
	static GameObject[] Vehicles (Text levelcoins)
	{
		return Enumerable.Range (0, 4).Select (i => {
			// Vehicle i starts active only for i = 0; a non-null levelcoins marks the level's
			// copy, tagged Player.
			var v = Obj ("bike" + i, null, i == 0, levelcoins == null ? "Untagged" : "Player");
			// Each showroom vehicle gets its own child named wheelrotate; Named picks the one
			// under the active vehicle.
			if (levelcoins == null) Add<wheelrotate> ("wheelrotate", v);
			else {
				v.AddComponent<Rigidbody> ().mass = 1500;
				v.AddComponent<Collider> ();
				v.AddComponent<PlayerScript> ().levelcoins = levelcoins;
			}
			return v;
		}).ToArray ();
	}

	static void Menu ()
	{
		var mm = Add<MM_Manager> ("MM_Manager");
		var ph = Add<PurchaseHandler> ("PurchaseHandler");
		mm.maincamera = Obj ("maincamera");
		var main = mm.Mainmenu_panel = Obj ("Mainmenu_panel");
		// Each button passes its own name to MM_Buttons; the foreach variable is fresh in each
		// pass, so every lambda keeps its own n.
		foreach (var n in new[] { "play", "rateus", "more", "quit", "share" }) Button (n, main, () => mm.MM_Buttons (n));
		// The toggle passes "sound" in lower case, unlike its object name.
		Add<Toggle> ("Sound", main).onClick = () => mm.MM_Buttons ("sound");
		Button ("removeads", mm.removeadsbtn = Obj ("removeadsbtn", main), mm.removeadsfn);
		Button ("unlockall", mm.unlockalllevelsbtn = Obj ("unlockalllevelsbtn", main), mm.unlockalllevelsfn);
		Button ("inapppanel", main, mm.closeinapppenal);
		// Panels made inactive here stay hidden until a handler activates them.
		mm.quit_panel = Obj ("quit_panel", null, false);
		foreach (var n in new[] { "yes", "no" }) Button (n, mm.quit_panel, () => mm.MM_Buttons (n));
		var sel = mm.selection_panel = Obj ("selection_panel", null, false);
		foreach (var n in new[] { "selectionplay", "selectionback" }) Button (n, sel, () => mm.MM_Buttons (n));
		Button ("Next", sel, mm.Next);
		Button ("Previous", sel, mm.Previous);
		Button ("watchrewarded", sel, mm.watchrewarded);
		var lockpanel = Obj ("lockpanel", sel);
		mm.Lock = Obj ("Lock", lockpanel);
		Add<Text> ("price", Obj ("pricetag", mm.Lock));
		Button ("PurchasBike", lockpanel, mm.PurchasBike);
		mm.priceimage = Obj ("priceimage", sel);
		mm.nocoins = Obj ("nocoins", null, false);
		Button ("close", mm.nocoins, mm.close);
		mm.unlockalert = Button ("unlockalert", null, mm.closeerror, false);
		ph.sorrypanel = Button ("sorrypanel", null, mm.closesorrypanle, false);
		mm.levels_panel = Obj ("levels_panel", null, false);
		mm.levels_panel_2 = Obj ("levels_panel_2", null, false);
		Button ("levelsback", mm.levels_panel_2, () => mm.MM_Buttons ("levelsback"));
		mm.levelsObject = Obj ("levelsObject", mm.levels_panel);
		for (int i = 1; i <= 15; i++) {
			// The copy is needed because the for variable is one shared variable: without it every
			// button would pass 16, its value after the loop.
			int level = i;
			// All fifteen level buttons start non-interactable, so any unlocking is left to the
			// menu's scripts.
			Button ("level" + i, mm.levelsObject, () => mm.levelSelection_btn (level)).GetComponent<Button> ().interactable = false;
		}
		mm.loading_panel = Obj ("loading_panel", null, false);
		mm.coins = Add<Text> ("coins");
		mm.Bikes = Vehicles (null);
		// The receiver is evaluated before the right side, so Find already sees the new "touch"
		// object and the cube becomes its child.
		Add<touch> ("touch").cube = Obj ("cube", GameObject.Find ("touch")).transform;
		Add<Animator> ("mmanimator").gameObject.AddComponent<mmanimator> ();
		Add<Animator> ("spidermandance").gameObject.AddComponent<spidermandance> ();
		var walker = Add<Animator> ("spidermanmove").gameObject;
		walker.AddComponent<Collider> ();
		walker.AddComponent<spidermanmove> ().target = Obj ("target");
		// The walker's target sits at x = 10, with the climb trigger, tagged "climb", on the way
		// at x = 5.
		GameObject.Find ("target").transform.position = new Vector3 (10, 0, 0);
		Trigger ("climb", "climb").transform.position = new Vector3 (5, 0, 0);
		Add<movie> ("movie");
	}

	static void Level ()
	{
		var gm = Add<GameManager> ("GameManager");
		gm.lightspanel = Obj ("lightspanel", null, false);
		var levelcoins = Add<Text> ("levelcoins");
		// The timer text is an object of its own named "timer", so "show timer" prints it.
		Add<Timer_Script> ("Timer_Script").timer = Add<Text> ("timer");
		Add<camrotate> ("camrotate").dramascene = Obj ("dramascene");
		gm.Bikes = Vehicles (levelcoins);
		Trigger ("checkpoint1", "checkpoint");
		Trigger ("checkpoint2", "checkpoint");
		Trigger ("coin1", "coins");
		Trigger ("coin2", "coins");
		Trigger ("speedup", "speedup");
		Trigger ("speeddown", "speeddown");
		// The finish and fail triggers stay untagged and are reached by name; their scripts react
		// when the vehicle enters.
		Trigger ("finish").AddComponent<levelCompleteInvoker> ();
		Trigger ("fail").AddComponent<levelfailInvoker> ();
		Add<AudioSource> ("sound", Obj ("Audios"));
		gm.levelcompletepanel = Obj ("levelcompletepanel", null, false);
		// Both end panels get a button named "home"; Named resolves a click to the one whose panel
		// is open.
		Button ("home", gm.levelcompletepanel, gm.home_fn);
		Button ("next", gm.levelcompletepanel, gm.next_fn);
		gm.levelfailpanel = Obj ("levelfailpanel", null, false);
		Button ("home", gm.levelfailpanel, gm.home_fn);
	}
}
