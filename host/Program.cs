using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Starts the game as a player build does and plays it from typed commands, one a line.
/// </summary>
public static class Host {
	static readonly string[] Buttons = { "Fire1", "Fire2", "Fire3", "Use", "Jump", "Crouch", "Escape" };
	static readonly string[] Axes = { "Horizontal", "Vertical", "Mouse X", "Mouse Y", "Mouse ScrollWheel" };

	public static int Main (string[] args) {
		int scene = 0;
		int? seed = null;
		string data = null;
		for (int i = 0; i + 1 < args.Length; i += 2) {
			switch (args[i]) {
				case "--scene": scene = int.Parse (args[i + 1]); break;
				case "--data": data = args[i + 1]; break;
				case "--seed": seed = int.Parse (args[i + 1]); break;
				default: Console.Error.WriteLine ("unknown option " + args[i]); return 2;
			}
		}
		Start (scene, data, seed);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			if (!Execute (line)) break;
		}
		return 0;
	}

	/// <summary>A fresh start: registers the scenes and loads the one with that index.</summary>
	public static void Start (int scene = 0, string data = null, int? seed = null) {
		Engine.Reset ();
		Engine.PersistentDataPath = Path.GetFullPath (data ?? "data");
		if (seed.HasValue) UnityEngine.Random.InitState (seed.Value);
		GameController.NotificationList.Clear ();
		GameController.ShippingOrderList.Clear ();
		Engine.Scenes[0] = MenuScene.Build;
		Engine.Scenes[1] = GameScene.Build;
		Engine.Scenes[2] = EditorScene.Build;
		Engine.LoadScene (scene);
	}

	/// <summary>Runs one command; false once the game has ended.</summary>
	public static bool Execute (string line) {
		int hash = line.IndexOf ('#');
		line = (hash >= 0 ? line.Substring (0, hash) : line).Trim ();
		if (line.Length == 0) return !Engine.QuitRequested;
		int space = line.IndexOf (' ');
		string command = space < 0 ? line : line.Substring (0, space);
		string rest = space < 0 ? "" : line.Substring (space + 1).Trim ();
		switch (command) {
			case "wait": Engine.Run (Number (rest)); break;
			case "press": Hold (rest, 0); break;
			case "hold": HoldCommand (rest); break;
			case "look": Look (rest); break;
			case "mouse": {
				string[] xy = rest.Split (' ', StringSplitOptions.RemoveEmptyEntries);
				Input.SetMousePosition (new Vector3 (Number (xy[0]), Number (xy[1]), 0));
				Engine.Frame ();
				break;
			}
			case "click": Click (rest); break;
			case "set": {
				int split = rest.IndexOf (' ');
				Set (rest.Substring (0, split), rest.Substring (split + 1).Trim ());
				break;
			}
			case "gui": GUI.Press (rest); Engine.Frame (); break;
			case "screen": Screen (); break;
			case "quit": return false;
			default: Engine.Output.WriteLine ("unknown command: " + command); break;
		}
		return !Engine.QuitRequested;
	}

	static float Number (string s) => float.Parse (s, CultureInfo.InvariantCulture);

	static void HoldCommand (string rest) {
		string axis = Axes.FirstOrDefault (a => rest == a || rest.StartsWith (a + " "));
		string name = axis ?? rest.Split (' ')[0];
		string[] numbers = rest.Substring (name.Length).Split (' ', StringSplitOptions.RemoveEmptyEntries);
		float seconds = Number (numbers[0]);
		if (axis != null) {
			Input.SetAxis (axis, numbers.Length > 1 ? Number (numbers[1]) : 1f);
			Engine.Run (seconds);
			Input.SetAxis (axis, 0);
			Engine.Frame ();
		} else {
			Hold (name, seconds);
		}
	}

	/// <summary>A button or key goes down, stays for the time (at least a frame) and comes up.</summary>
	static void Hold (string name, float seconds) {
		Action<bool> set;
		if (Buttons.Contains (name)) set = down => Input.SetButton (name, down);
		else if (Enum.TryParse (name, out KeyCode key)) set = down => Input.SetKey (key, down);
		else {
			Engine.Output.WriteLine ("unknown key or button: " + name);
			return;
		}
		set (true);
		Engine.Frame ();
		Engine.Run (seconds - Time.unscaledDeltaTime);
		set (false);
		Engine.Frame ();
	}

	/// <summary>Turns the player with mouse input until the camera faces the nearest object of that name.</summary>
	static void Look (string name) {
		Camera cam = Camera.main;
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		GameObject target = cam == null ? null : Engine.SceneObjects
			.Where (g => g.activeInHierarchy && g.name.StartsWith (name) && g != player && g != cam.gameObject)
			.OrderBy (g => Vector3.Distance (g.transform.position, cam.transform.position)).FirstOrDefault ();
		if (target == null || player == null) {
			Engine.Output.WriteLine ("look: nothing named " + name);
			return;
		}
		MouseController turn = player.GetComponent<MouseController> (), pitch = cam.GetComponent<MouseController> ();
		for (int i = 0; i < 60; i++) {
			Vector3 to = target.transform.position - cam.transform.position, f = cam.transform.forward;
			float yaw = Mathf.DeltaAngle (Mathf.Atan2 (f.x, f.z) * Mathf.Rad2Deg, Mathf.Atan2 (to.x, to.z) * Mathf.Rad2Deg);
			float up = Mathf.Clamp (Mathf.Atan2 (to.y, Mathf.Sqrt (to.x * to.x + to.z * to.z)) * Mathf.Rad2Deg, -85, 85) - Mathf.Asin (f.y) * Mathf.Rad2Deg;
			if (Mathf.Abs (yaw) < 0.1f && Mathf.Abs (up) < 0.1f) break;
			Input.SetAxis ("Mouse X", turn && turn.sensitivityX != 0 ? yaw / turn.sensitivityX : 0);
			Input.SetAxis ("Mouse Y", pitch && pitch.sensitivityY != 0 ? (pitch.InvertY ? -up : up) / pitch.sensitivityY : 0);
			Engine.Frame ();
		}
		Input.SetAxis ("Mouse X", 0);
		Input.SetAxis ("Mouse Y", 0);
		Engine.Frame ();
		Engine.Frame ();
	}

	/// <summary>The active control of that name; NAME[N] is the N-th of several with one name.</summary>
	static T Find<T> (string name) where T : Component {
		int index = 0, bracket = name.IndexOf ('[');
		if (bracket >= 0) {
			index = int.Parse (name.Substring (bracket + 1).TrimEnd (']'));
			name = name.Substring (0, bracket);
		}
		return Engine.SceneObjects.Where (g => g.name == name && g.activeInHierarchy)
			.Select (g => g.GetComponent<T> ()).Where (c => c != null).Skip (index).FirstOrDefault ();
	}

	static void Click (string name) {
		Selectable control = Find<Button> (name) ?? (Selectable)Find<Toggle> (name);
		if (control == null || !control.interactable) {
			Engine.Output.WriteLine ("click: " + (control == null ? "no button " : "not interactable: ") + name);
			return;
		}
		EventSystem.current?.SetSelectedGameObject (control.gameObject);
		if (control is Button button) button.onClick.Invoke ();
		else ((Toggle)control).isOn = !((Toggle)control).isOn;
		Engine.Frame ();
	}

	static void Set (string name, string value) {
		Selectable control = Find<Slider> (name) ?? Find<InputField> (name) ?? (Selectable)Find<Dropdown> (name);
		if (control == null || !control.interactable) {
			Engine.Output.WriteLine ("set: " + (control == null ? "no control " : "not interactable: ") + name);
			return;
		}
		if (control is Slider slider) slider.value = Number (value);
		else if (control is InputField field) field.text = value;
		else if (control is Dropdown dropdown) {
			int option = dropdown.options.FindIndex (o => o.text == value);
			dropdown.value = option >= 0 ? option : int.Parse (value);
		}
		Engine.Frame ();
	}

	static bool Hidden (Transform t) => t != null && ((t.GetComponent<Canvas> () is Canvas c && !c.enabled) || Hidden (t.parent));

	/// <summary>Prints every visible UI text and control, then the OnGUI drawing of the last frame.</summary>
	static void Screen () {
		foreach (GameObject g in Engine.SceneObjects.ToList ()) {
			if (!g.activeInHierarchy || Hidden (g.transform)) continue;
			foreach (Component c in g.GetComponents<Component> ()) {
				if (c is Text text && text.enabled) Engine.Output.WriteLine ("text " + g.name + ": " + text.text);
				else if (c is Slider slider) Engine.Output.WriteLine ("slider " + g.name + ": " + slider.value.ToString (CultureInfo.InvariantCulture));
				else if (c is Toggle toggle) Engine.Output.WriteLine ("toggle " + g.name + ": " + toggle.isOn);
				else if (c is InputField field) Engine.Output.WriteLine ("field " + g.name + ": " + field.text);
				else if (c is Dropdown drop && drop.options.Count > drop.value) Engine.Output.WriteLine ("dropdown " + g.name + ": " + drop.options[drop.value].text);
			}
		}
		foreach (string drawn in GUI.Drawn) Engine.Output.WriteLine (drawn);
	}
}
