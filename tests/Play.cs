using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts the program afresh, with its own data folder, and plays it by commands.</summary>
public abstract class Play : IDisposable {
	protected readonly string Data = Path.Combine (Path.GetTempPath (), "beans-test-" + Guid.NewGuid ().ToString ("N"));
	protected readonly StringWriter Log = new StringWriter ();

	protected Play () {
		Engine.Output = Log;
	}

	public void Dispose () {
		Engine.Output = Console.Out;
		if (Directory.Exists (Data)) Directory.Delete (Data, true);
	}

	protected void Start (int scene = 1, int seed = 1) => Host.Start (scene, Data, seed);

	protected void Do (params string[] commands) {
		foreach (string command in commands) Host.Execute (command);
	}

	/// <summary>Picks up the nearest item of that name, seen from there.</summary>
	protected void Take (string item, Vector3 from) {
		Player.transform.position = from;
		Do ("look " + item, "press Fire1", "wait 0.2");
	}

	protected string Screen () {
		StringWriter screen = new StringWriter ();
		Engine.Output = screen;
		Host.Execute ("screen");
		Engine.Output = Log;
		return screen.ToString ();
	}

	/// <summary>A notification on screen or still waiting for a free panel.</summary>
	protected bool Notified (string text) => Screen ().Contains (text) || GameController.NotificationList.Any (n => n.Text == text);

	/// <summary>A field the class keeps to itself, read as the inspector would show it.</summary>
	protected static object Field (object target, string name) {
		for (System.Type t = target.GetType (); t != null; t = t.BaseType) {
			var f = t.GetField (name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
			if (f != null) return f.GetValue (target);
		}
		return null;
	}

	protected static GameObject Find (string name) => Engine.SceneObjects.First (g => g.name == name);
	protected static T Find<T> () where T : Component => Engine.SceneObjects.Select (g => g.GetComponent<T> ()).First (c => c != null);
	protected static GameController GM => Find<GameController> ();
	protected static Player Player => Find<Player> ();
	protected static LocationController Spot (int x, int z) => GM.ActiveLocations.First (l => l.Location.Position[0] == x && l.Location.Position[1] == z);
}
