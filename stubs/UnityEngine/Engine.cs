// Stand-in for the Unity engine (not Unity's code): what the player does for the scripts. The
// host registers and loads scenes and runs frames; each frame starts new behaviours, runs the
// fixed step with physics, Update, coroutines, invokes, OnGUI, the end of the frame and destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public static class Engine {
		/// <summary>Scene builders by build index; SceneManager.LoadScene runs them.</summary>
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action> ();
		public static int SceneIndex { get; private set; } = -1;
		public static string PersistentDataPath = Path.Combine (Directory.GetCurrentDirectory (), "data");
		public static string ResourcesPath = Path.Combine (AppContext.BaseDirectory, "Resources");
		/// <summary>Where print and Debug.Log go.</summary>
		public static TextWriter Output = Console.Out;
		public static bool QuitRequested { get; internal set; }
		/// <summary>Exceptions thrown by the scripts; like Unity, the frame goes on after each.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception> ();
		public static IEnumerable<GameObject> SceneObjects => sceneObjects.Where (g => !g.m_Destroyed);

		internal static readonly List<GameObject> sceneObjects = new List<GameObject> ();
		internal static readonly List<Component> sceneComponents = new List<Component> ();
		internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry> ();
		internal static readonly List<Func<bool>> tickers = new List<Func<bool>> ();
		static readonly List<Object> destroyQueue = new List<Object> ();
		static bool loading;
		static int pendingScene = -1;
		internal static bool inFixedStep;
		static float fixedAccumulator;

		internal class InvokeEntry {
			public MonoBehaviour owner;
			public string method;
			public float time, repeat;
		}

		/// <summary>Ends every object without messages and sets time, input and screen back.</summary>
		public static void Reset () {
			foreach (GameObject g in sceneObjects) g.m_Destroyed = true;
			ClearScene ();
			destroyQueue.Clear ();
			Exceptions.Clear ();
			pendingScene = -1;
			SceneIndex = -1;
			QuitRequested = false;
			fixedAccumulator = 0;
			Time.Reset ();
			Input.Reset ();
			GUI.Reset ();
			Physics.Reset ();
			PlayerPrefs.Reset ();
		}

		/// <summary>Ends the running scene and builds the scene with that index, as a scene load does.</summary>
		public static void LoadScene (int index) {
			if (!Scenes.TryGetValue (index, out Action build)) throw new ArgumentException ("No scene " + index);
			foreach (GameObject g in sceneObjects.ToArray ()) {
				if (g.m_Transform.m_Parent is null && !g.keepOnLoad) DestroyNow (g);
			}
			// What is left, with its components, coroutines and invokes, is kept on load.
			tickers.Clear ();
			SceneIndex = index;
			Time.timeSinceLevelLoadStart = Time.time;
			loading = true;
			try {
				build ();
			} finally {
				loading = false;
			}
			foreach (Component c in sceneComponents) Serialization.FillEmpty (c);
			foreach (GameObject g in sceneObjects.ToArray ()) AwakeObject (g);
		}

		static void ClearScene () {
			sceneObjects.Clear ();
			sceneComponents.Clear ();
			pendingStart.Clear ();
			coroutines.Clear ();
			invokes.Clear ();
			tickers.Clear ();
		}

		/// <summary>Takes an object the host built, with its children, out of the scene as a prefab.</summary>
		public static void MakePrefab (GameObject prefab) {
			foreach (Transform t in prefab.GetComponentsInChildren<Transform> (true)) {
				t.gameObject.inScene = false;
				sceneObjects.Remove (t.gameObject);
				sceneComponents.RemoveAll (c => c.m_GameObject == t.gameObject);
			}
		}

		/// <summary>Runs the frames of that many seconds of game time.</summary>
		public static void Run (float seconds) {
			int frames = Mathf.RoundToInt (seconds / Time.frameTime);
			for (int i = 0; i < frames && !QuitRequested; i++) Frame ();
		}

		public static void Frame () {
			Time.BeginFrame ();
			Input.BeginFrame ();
			RunStarts ();
			fixedAccumulator += Time.deltaTime;
			// Every whole fixed step owed is run in this frame, with no cap, unlike Unity, which
			// limits how much time one frame's fixed steps may catch up by Time.maximumDeltaTime.
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f) {
				fixedAccumulator -= Time.fixedDeltaTime;
				inFixedStep = true;
				Broadcast ("FixedUpdate");
				Physics.Step (Time.fixedDeltaTime);
				inFixedStep = false;
			}
			Broadcast ("Update");
			foreach (Component c in sceneComponents.ToArray ()) {
				if (c is AI.NavMeshAgent agent && agent.isActiveAndEnabled) agent.Move ();
			}
			RunCoroutines (false);
			RunInvokes ();
			foreach (Func<bool> tick in tickers.ToArray ()) {
				if (!tick ()) tickers.Remove (tick);
			}
			GUI.BeginFrame ();
			Broadcast ("OnGUI");
			RunCoroutines (true);
			RunDestroys ();
			if (pendingScene >= 0) {
				int index = pendingScene;
				pendingScene = -1;
				LoadScene (index);
			}
		}

		internal static void RequestScene (int index) => pendingScene = index;

		internal static void Register (GameObject g) {
			g.inScene = true;
			sceneObjects.Add (g);
			sceneComponents.Add (g.m_Transform);
		}

		internal static void ComponentAdded (Component c) {
			if (!c.m_GameObject.inScene) return;
			sceneComponents.Add (c);
			if (!loading && c is MonoBehaviour b && c.m_GameObject.activeInHierarchy) Awake (b);
		}

		internal static void ActiveChanged (GameObject g) {
			if (loading || !g.inScene) return;
			foreach (Transform t in g.GetComponentsInChildren<Transform> (true)) {
				if (t.gameObject.activeInHierarchy) {
					AwakeObject (t.gameObject);
				} else {
					coroutines.RemoveAll (c => c.owner.m_GameObject == t.gameObject);
				}
			}
		}

		static void AwakeObject (GameObject g) {
			if (g.m_Destroyed || !g.inScene || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray ()) {
				if (c is MonoBehaviour b && !b.m_Awoken) Awake (b);
			}
		}

		static void Awake (MonoBehaviour b) {
			b.m_Awoken = true;
			pendingStart.Add (b);
			Send (b, "Awake");
		}

		static void RunStarts () {
			for (int i = 0; i < pendingStart.Count; i++) {
				MonoBehaviour b = pendingStart[i];
				if (b.m_Destroyed) {
					pendingStart.RemoveAt (i--);
				} else if (b.isActiveAndEnabled) {
					pendingStart.RemoveAt (i--);
					b.m_Started = true;
					Send (b, "Start");
				}
			}
		}

		static void Broadcast (string message) {
			foreach (Component c in sceneComponents.ToArray ()) {
				if (c is MonoBehaviour b && b.m_Started && b.isActiveAndEnabled) Send (b, message);
			}
		}

		// Messages -----------------------------------------------------------------------------

		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo> ();

		/// <summary>The most derived declaration of that name, public or not.</summary>
		internal static MethodInfo FindMethod (Type t, string name) {
			if (messages.TryGetValue ((t, name), out MethodInfo found)) return found;
			for (Type s = t; s != null && s != typeof (MonoBehaviour); s = s.BaseType) {
				found = s.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault (m => m.Name == name && m.GetParameters ().Length <= 1);
				if (found != null) break;
			}
			messages[(t, name)] = found;
			return found;
		}

		internal static void Send (MonoBehaviour b, string message, object arg = null) {
			MethodInfo m = FindMethod (b.GetType (), message);
			if (m == null) return;
			try {
				object result = m.Invoke (b, m.GetParameters ().Length == 0 ? null : new[] { arg });
				if (result is IEnumerator routine) StartCoroutine (b, routine);
			} catch (TargetInvocationException e) {
				ReportException (e.InnerException);
			}
		}

		internal static void SendToObject (GameObject g, string message, object arg) {
			foreach (Component c in g.components.ToArray ()) {
				if (c is MonoBehaviour b && b.m_Awoken && b.isActiveAndEnabled) Send (b, message, arg);
			}
		}

		internal static void ReportException (Exception e) {
			Exceptions.Add (e);
			Output.WriteLine (e.GetType ().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// Coroutines and invokes --------------------------------------------------------------

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine) {
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add (c);
			Step (c);
			return c;
		}

		static void Step (Coroutine c) {
			bool more;
			try {
				more = c.routine.MoveNext ();
			} catch (Exception e) {
				ReportException (e);
				more = false;
			}
			if (!more) {
				c.done = true;
				coroutines.Remove (c);
				return;
			}
			object y = c.routine.Current;
			c.readyFrame = Time.frameCount + 1;
			c.resumeTime = y is WaitForSeconds w ? Time.time + w.seconds : -1;
			c.endOfFrame = y is WaitForEndOfFrame;
			c.waitFor = y as Coroutine;
		}

		static void RunCoroutines (bool endOfFrame) {
			foreach (Coroutine c in coroutines.ToArray ()) {
				if (!coroutines.Contains (c)) continue;
				if (!c.owner || !c.owner.m_GameObject.activeInHierarchy) {
					coroutines.Remove (c);
				} else if (c.endOfFrame == endOfFrame && (endOfFrame || (Time.frameCount >= c.readyFrame
						&& Time.time >= c.resumeTime && (c.waitFor == null || c.waitFor.done)))) {
					Step (c);
				}
			}
		}

		internal static void AddInvoke (MonoBehaviour owner, string method, float time, float repeat) {
			invokes.Add (new InvokeEntry { owner = owner, method = method, time = Time.time + time, repeat = repeat });
		}

		static void RunInvokes () {
			foreach (InvokeEntry i in invokes.ToArray ()) {
				if (!invokes.Contains (i) || !i.owner.m_GameObject.activeInHierarchy || Time.time < i.time) continue;
				if (i.repeat < 0) {
					invokes.Remove (i);
				} else {
					i.time += Mathf.Max (i.repeat, 0.0001f);
				}
				if (FindMethod (i.owner.GetType (), i.method) == null) {
					Debug.Log ("Trying to Invoke method: " + i.owner.GetType ().Name + "." + i.method + " couldn't be called.");
				} else {
					Send (i.owner, i.method);
				}
			}
		}

		// Destroy ------------------------------------------------------------------------------

		internal static void ScheduleDestroy (Object o) {
			if (!destroyQueue.Contains (o)) destroyQueue.Add (o);
		}

		static void RunDestroys () {
			while (destroyQueue.Count > 0) {
				Object o = destroyQueue[0];
				destroyQueue.RemoveAt (0);
				if (o.m_Destroyed) continue;
				if (o is GameObject g) {
					DestroyNow (g);
				} else if (o is Component c) {
					if (c is MonoBehaviour b && b.m_Awoken) Send (b, "OnDestroy");
					Forget (c);
					c.m_GameObject.components.Remove (c);
				} else {
					o.m_Destroyed = true;
				}
			}
		}

		static void DestroyNow (GameObject g) {
			Transform[] all = g.GetComponentsInChildren<Transform> (true);
			foreach (Transform t in all) {
				foreach (Component c in t.gameObject.components.ToArray ()) {
					if (c is MonoBehaviour b && b.m_Awoken) Send (b, "OnDestroy");
				}
			}
			foreach (Transform t in all) {
				foreach (Component c in t.gameObject.components) Forget (c);
				t.gameObject.m_Destroyed = true;
				sceneObjects.Remove (t.gameObject);
			}
			if (!(g.m_Transform.m_Parent is null)) g.m_Transform.m_Parent.m_Children.Remove (g.m_Transform);
		}

		static void Forget (Component c) {
			c.m_Destroyed = true;
			sceneComponents.Remove (c);
			if (c is MonoBehaviour b) {
				coroutines.RemoveAll (r => r.owner == (object)b);
				invokes.RemoveAll (i => i.owner == (object)b);
				pendingStart.Remove (b);
			}
		}

		// Instantiate --------------------------------------------------------------------------

		/// <summary>
		/// Copies the whole hierarchy with its serialized fields; references inside the copied
		/// hierarchy point at the copies. The copy joins the scene and gets Awake at once.
		/// </summary>
		internal static GameObject Instantiate (GameObject source, Transform parent, bool placed, Vector3 position, Quaternion rotation) {
			Dictionary<object, object> map = new Dictionary<object, object> (ReferenceEqualityComparer.Instance);
			List<GameObject> created = new List<GameObject> ();
			GameObject root = CloneObject (source, map, created);
			foreach (KeyValuePair<object, object> pair in map.ToArray ()) {
				if (pair.Key is Component from && !(from is Transform)) Serialization.CopyFields (from, (Component)pair.Value, map);
			}
			root.m_Name = source.m_Name + "(Clone)";
			if (!(parent is null)) {
				root.m_Transform.m_Parent = parent;
				parent.m_Children.Add (root.m_Transform);
			} else {
				root.m_Transform.m_LocalPosition = placed ? position : source.transform.position;
				root.m_Transform.m_LocalRotation = placed ? rotation : source.transform.rotation;
			}
			foreach (GameObject g in created) {
				Register (g);
				foreach (Component c in g.components) {
					if (!(c is Transform)) sceneComponents.Add (c);
				}
			}
			if (!loading) {
				foreach (GameObject g in created) AwakeObject (g);
			}
			return root;
		}

		static GameObject CloneObject (GameObject source, Dictionary<object, object> map, List<GameObject> created) {
			GameObject copy = new GameObject (source.m_Name, false) { m_Tag = source.m_Tag, layer = source.layer, m_Active = source.m_Active };
			created.Add (copy);
			map[source] = copy;
			foreach (Component c in source.components) {
				if (c.m_Destroyed) continue;
				if (c is Transform t) {
					if (t is RectTransform) copy.AddComponent<RectTransform> ();
					copy.m_Transform.CopyValues (t);
					map[t] = copy.m_Transform;
				} else {
					Component n = (Component)Activator.CreateInstance (c.GetType (), true);
					n.m_GameObject = copy;
					copy.components.Add (n);
					map[c] = n;
				}
			}
			foreach (Transform child in source.m_Transform.m_Children) {
				if (child.m_Destroyed || child.gameObject.m_Destroyed) continue;
				GameObject childCopy = CloneObject (child.gameObject, map, created);
				childCopy.m_Transform.m_Parent = copy.m_Transform;
				copy.m_Transform.m_Children.Add (childCopy.m_Transform);
			}
			return copy;
		}
	}

	/// <summary>The fields Unity would serialize: public or [SerializeField], of serializable types.</summary>
	internal static class Serialization {
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]> ();

		internal static FieldInfo[] Fields (Type t) {
			if (fieldCache.TryGetValue (t, out FieldInfo[] fields)) return fields;
			List<FieldInfo> list = new List<FieldInfo> ();
			for (Type s = t; s != null && s != typeof (Object) && s != typeof (object); s = s.BaseType) {
				foreach (FieldInfo f in s.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField> () == null) continue;
					if (IsSerializable (f.FieldType)) list.Add (f);
				}
			}
			return fieldCache[t] = list.ToArray ();
		}

		static bool IsSerializable (Type t) {
			if (t.IsPrimitive || t.IsEnum || t == typeof (string) || typeof (Object).IsAssignableFrom (t)) return true;
			if (t.IsArray) return t.GetArrayRank () == 1 && IsElement (t.GetElementType ());
			if (IsList (t)) return IsElement (t.GetGenericArguments ()[0]);
			return IsPlain (t) || (t.IsValueType && t.Namespace == "UnityEngine");
		}
		static bool IsElement (Type t) => !t.IsArray && !IsList (t) && IsSerializable (t);
		static bool IsPlain (Type t) => t.IsSerializable && !t.IsArray && !t.IsEnum && !t.IsPrimitive && !t.IsGenericType && !t.IsAbstract && t.Namespace?.StartsWith ("System") != true
			&& !typeof (Object).IsAssignableFrom (t) && !typeof (Delegate).IsAssignableFrom (t);
		static bool IsList (Type t) => t.IsGenericType && t.GetGenericTypeDefinition () == typeof (List<>);

		internal static void CopyFields (object from, object to, Dictionary<object, object> map, int depth = 0) {
			foreach (FieldInfo f in Fields (from.GetType ())) f.SetValue (to, Copy (f.GetValue (from), map, depth));
		}

		static object Copy (object v, Dictionary<object, object> map, int depth) {
			if (v is null) return null;
			if (v is Object o) return map.TryGetValue (o, out object copy) ? copy : o;
			Type t = v.GetType ();
			if (t.IsValueType || v is string) return v;
			if (t.IsArray) {
				Array a = (Array)v, n = Array.CreateInstance (t.GetElementType (), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue (Copy (a.GetValue (i), map, depth + 1), i);
				return n;
			}
			if (IsList (t)) {
				IList l = (IList)v, n = (IList)Activator.CreateInstance (t);
				foreach (object e in l) n.Add (Copy (e, map, depth + 1));
				return n;
			}
			if (!IsPlain (t) || depth > 10) return null;
			object to = New (t);
			CopyFields (v, to, map, depth + 1);
			return to;
		}

		static object New (Type t) => t.GetConstructor (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
			? Activator.CreateInstance (t, true) : RuntimeHelpers.GetUninitializedObject (t);

		/// <summary>As a scene load does: null plain classes, arrays and lists become empty instances.</summary>
		internal static void FillEmpty (object target, int depth = 0) {
			if (depth > 7) return;
			foreach (FieldInfo f in Fields (target.GetType ())) {
				Type t = f.FieldType;
				object v = f.GetValue (target);
				if (t.IsArray && t.GetElementType () is Type e) {
					if (v is null) f.SetValue (target, Array.CreateInstance (e, 0));
					else if (IsPlain (e)) {
						Array a = (Array)v;
						for (int i = 0; i < a.Length; i++) {
							if (a.GetValue (i) is null) a.SetValue (New (e), i);
							FillEmpty (a.GetValue (i), depth + 1);
						}
					}
				} else if (IsList (t)) {
					if (v is null) f.SetValue (target, Activator.CreateInstance (t));
				} else if (IsPlain (t)) {
					if (v is null) f.SetValue (target, v = New (t));
					FillEmpty (v, depth + 1);
				}
			}
		}
	}
}
