// Stand-in for the Unity engine (not Unity's code): time, input, logging, the application and its
// files (player prefs, resources, JSON), screen, cursor, layers and scene loading.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine {
	public static class Time {
		internal const float frameTime = 0.02f;
		static readonly Stopwatch clock = Stopwatch.StartNew ();
		static float frameDelta;
		internal static float timeSinceLevelLoadStart;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static int frameCount { get; private set; }
		/// <summary>Inside FixedUpdate this is the fixed step.</summary>
		public static float deltaTime => Engine.inFixedStep ? fixedDeltaTime : frameDelta;
		public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
		public static float timeSinceLevelLoad => time - timeSinceLevelLoadStart;

		/// <summary>
		/// Each frame advances time by a fixed 0.02 s, scaled by timeScale for game time, whereas
		/// Unity measures the real length of each frame.
		/// </summary>
		internal static void BeginFrame () {
			frameCount++;
			unscaledDeltaTime = frameTime;
			unscaledTime += frameTime;
			frameDelta = frameTime * timeScale;
			time += frameDelta;
		}
		internal static void Reset () {
			timeScale = 1f;
			time = unscaledTime = timeSinceLevelLoadStart = frameDelta = 0;
			frameCount = 0;
		}
	}

	public enum KeyCode {
		None, F, F2, F9, F10, UpArrow, DownArrow, LeftArrow, RightArrow,
		Keypad1, Keypad2, Keypad3, Keypad5, Keypad7, Keypad8, Keypad9
	}

	/// <summary>Set by the host and tests; a down or up edge lasts exactly one frame.</summary>
	public static class Input {
		static readonly HashSet<string> held = new HashSet<string> ();
		static HashSet<string> previous = new HashSet<string> (), down = new HashSet<string> (), up = new HashSet<string> ();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static Vector3 mousePosition { get; private set; }

		public static void SetButton (string name, bool isDown) { if (isDown) held.Add (name); else held.Remove (name); }
		public static void SetKey (KeyCode key, bool isDown) => SetButton ("key " + key, isDown);
		public static void SetAxis (string name, float value) => axes[name] = value;
		public static void SetMousePosition (Vector3 position) => mousePosition = position;

		internal static void BeginFrame () {
			down = new HashSet<string> (held);
			down.ExceptWith (previous);
			up = new HashSet<string> (previous);
			up.ExceptWith (held);
			previous = new HashSet<string> (held);
		}
		internal static void Reset () {
			held.Clear ();
			previous.Clear ();
			down.Clear ();
			up.Clear ();
			axes.Clear ();
			mousePosition = Vector3.zero;
		}

		public static bool GetKey (KeyCode key) => held.Contains ("key " + key);
		public static bool GetKeyDown (KeyCode key) => down.Contains ("key " + key);
		public static bool GetButton (string name) => held.Contains (name);
		public static bool GetButtonDown (string name) => down.Contains (name);
		public static bool GetButtonUp (string name) => up.Contains (name);
		/// <summary>
		/// Mouse buttons are read as the buttons Fire1, Fire2 and Fire3, with any index past 1
		/// giving Fire3, whereas Unity reads the mouse itself.
		/// </summary>
		static string MouseButton (int button) => button == 0 ? "Fire1" : button == 1 ? "Fire2" : "Fire3";
		public static bool GetMouseButton (int button) => GetButton (MouseButton (button));
		public static bool GetMouseButtonDown (int button) => GetButtonDown (MouseButton (button));
		public static bool GetMouseButtonUp (int button) => GetButtonUp (MouseButton (button));
		/// <summary>An axis the host set, else 1 while a button of that name is held.</summary>
		public static float GetAxis (string name) => axes.TryGetValue (name, out float v) ? v : held.Contains (name) ? 1f : 0f;
	}

	public static class Debug {
		public static void Log (object message) => Engine.Output.WriteLine (message?.ToString () ?? "Null");
		public static void DrawLine (Vector3 start, Vector3 end, Color color, float duration) { }
	}

	public static class Application {
		public static string persistentDataPath {
			get {
				Directory.CreateDirectory (Engine.PersistentDataPath);
				return Engine.PersistentDataPath;
			}
		}
		public static string dataPath => Path.Combine (AppContext.BaseDirectory, "Data");
		/// <summary>This is a player, never the editor.</summary>
		public static bool isEditor => false;
		public static void Quit () => Engine.QuitRequested = true;
		/// <summary>Nothing is opened; the URL is printed.</summary>
		public static void OpenURL (string url) => Engine.Output.WriteLine ("OpenURL: " + url);
	}

	/// <summary>Kept in a file in persistentDataPath, so the values last to the next start.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, float> values;
		static string FilePath => Path.Combine (Application.persistentDataPath, "PlayerPrefs.json");
		static Dictionary<string, float> Values => values ??= File.Exists (FilePath)
			? JsonConvert.DeserializeObject<Dictionary<string, float>> (File.ReadAllText (FilePath)) : new Dictionary<string, float> ();
		internal static void Reset () => values = null;
		public static bool HasKey (string key) => Values.ContainsKey (key);
		public static float GetFloat (string key, float defaultValue = 0f) => Values.TryGetValue (key, out float v) ? v : defaultValue;
		public static void SetFloat (string key, float value) {
			Values[key] = value;
			// Every set writes the whole table to the file at once, whereas Unity writes prefs to
			// disk on PlayerPrefs.Save or on quitting.
			File.WriteAllText (FilePath, JsonConvert.SerializeObject (Values));
		}
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
		public override string ToString () => text;
	}

	/// <summary>Reads text assets from the Resources folder.</summary>
	public static class Resources {
		public static Object Load (string path) {
			foreach (string file in new[] { path, path + ".txt", path + ".json" }) {
				string full = Path.Combine (Engine.ResourcesPath, file);
				if (File.Exists (full)) return Read (full);
			}
			return null;
		}
		public static Object[] LoadAll (string path) {
			string dir = Path.Combine (Engine.ResourcesPath, path);
			if (!Directory.Exists (dir)) return new Object[0];
			string[] files = Directory.GetFiles (dir);
			Array.Sort (files, StringComparer.Ordinal);
			return Array.ConvertAll (files, f => (Object)Read (f));
		}
		static TextAsset Read (string file) => new TextAsset { m_Name = Path.GetFileNameWithoutExtension (file), text = File.ReadAllText (file) };
	}

	public static class JsonUtility {
		public static T FromJson<T> (string json) => JsonConvert.DeserializeObject<T> (json);
	}

	public static class Screen {
		/// <summary>
		/// A fixed size, whereas in Unity these give the current window or screen size.
		/// </summary>
		public static int width => 1920;
		public static int height => 1080;
	}

	public enum CursorLockMode { None, Locked, Confined }
	public static class Cursor {
		public static CursorLockMode lockState;
	}

	/// <summary>"Default" is layer 0; other names get the next free number on first use.</summary>
	public struct LayerMask {
		static readonly List<string> names = new List<string> { "Default" };
		public int value;
		public static implicit operator int (LayerMask m) => m.value;
		public static implicit operator LayerMask (int v) => new LayerMask { value = v };
		public static int NameToLayer (string name) {
			// An unknown name gets the next number here, whereas Unity's NameToLayer gives -1 for
			// a layer the project doesn't define.
			if (!names.Contains (name)) names.Add (name);
			return names.IndexOf (name);
		}
		public static int GetMask (params string[] layerNames) {
			int mask = 0;
			foreach (string n in layerNames) mask |= 1 << NameToLayer (n);
			return mask;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>The running scene ends at the end of the frame and the one with that index is built.</summary>
		public static void LoadScene (int sceneBuildIndex) => Engine.RequestScene (sceneBuildIndex);
	}
}

namespace UnityEngine.Networking {
	/// <summary>Only the namespace is used.</summary>
	internal static class NetworkingNamespace { }
}

namespace UnityEngine.Rendering {
	/// <summary>Only the namespace is used.</summary>
	internal static class RenderingNamespace { }
}
