// Stand-in for the Unity engine (not Unity's code): objects, game objects, components and
// behaviours. The frame loop that sends their messages is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public class Object {
		internal string m_Name = "";
		internal bool m_Destroyed;

		public string name {
			get => this is Component c ? c.gameObject.m_Name : m_Name;
			set { if (this is Component c) c.gameObject.m_Name = value; else m_Name = value; }
		}

		/// <summary>A destroyed object counts as null and as false.</summary>
		public static implicit operator bool (Object o) => !(o is null) && !o.m_Destroyed;
		public static bool operator == (Object a, Object b) {
			bool aNull = a is null || a.m_Destroyed, bNull = b is null || b.m_Destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) => !(a == b);
		public override bool Equals (object o) => o is Object other ? this == other : o is null && m_Destroyed;
		public override int GetHashCode () => RuntimeHelpers.GetHashCode (this);
		public override string ToString () => name;

		/// <summary>Takes effect at the end of the frame, after OnDestroy.</summary>
		public static void Destroy (Object o) {
			if (o) Engine.ScheduleDestroy (o);
		}

		/// <summary>A root object so marked is not ended by the next scene loads.</summary>
		public static void DontDestroyOnLoad (Object target) => (target is Component c ? c.gameObject : (GameObject)target).keepOnLoad = true;

		public static GameObject Instantiate (GameObject original) => Engine.Instantiate (original, null, false, Vector3.zero, Quaternion.identity);
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) => Engine.Instantiate (original, null, true, position, rotation);
		public static GameObject Instantiate (GameObject original, Transform parent) => Engine.Instantiate (original, parent, false, Vector3.zero, Quaternion.identity);
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		internal Transform m_Transform;
		internal string m_Tag = "Untagged";
		internal bool m_Active = true;
		internal bool inScene, keepOnLoad;
		/// <summary>
		/// Any int is stored here, unlike Unity, which accepts only 0 to 31 and logs an error for
		/// other values.
		/// </summary>
		public int layer;

		public GameObject () : this ("New Game Object") { }
		public GameObject (string name, params Type[] components) : this (name, true) {
			foreach (Type t in components) AddComponent (t);
		}
		internal GameObject (string name, bool register) {
			m_Name = name;
			m_Transform = new Transform ();
			m_Transform.m_GameObject = this;
			components.Add (m_Transform);
			if (register) Engine.Register (this);
		}

		public Transform transform => m_Transform;
		public GameObject gameObject => this;
		/// <summary>
		/// The setter stores any string, unlike Unity, which throws when a tag that is not defined
		/// in the project is set.
		/// </summary>
		public string tag { get => m_Tag; set => m_Tag = value; }
		public bool CompareTag (string t) => m_Tag == t;
		public bool activeSelf => m_Active;
		public bool activeInHierarchy => m_Active && (m_Transform.m_Parent is null || m_Transform.m_Parent.gameObject.activeInHierarchy);

		/// <summary>An inactive object gets no messages and its coroutines stop.</summary>
		public void SetActive (bool value) {
			if (m_Active == value) return;
			m_Active = value;
			Engine.ActiveChanged (this);
		}

		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));
		public Component AddComponent (Type t) {
			Component c = (Component)Activator.CreateInstance (t, true);
			if (c is Transform tr) {
				tr.Replace (m_Transform);
				components[components.IndexOf (m_Transform)] = tr;
				m_Transform.m_Destroyed = true;
				m_Transform = tr;
				tr.m_GameObject = this;
				return tr;
			}
			c.m_GameObject = this;
			components.Add (c);
			Engine.ComponentAdded (c);
			return c;
		}

		public T GetComponent<T> () => (T)(object)GetComponent (typeof (T));
		public Component GetComponent (Type t) {
			foreach (Component c in components) {
				if (!c.m_Destroyed && t.IsInstanceOfType (c)) return c;
			}
			return null;
		}
		public T[] GetComponents<T> () {
			List<T> found = new List<T> ();
			foreach (Component c in components) if (!c.m_Destroyed && c is T t) found.Add (t);
			return found.ToArray ();
		}
		public T GetComponentInChildren<T> (bool includeInactive = false) => (T)(object)GetComponentInChildren (typeof (T), includeInactive);
		public Component GetComponentInChildren (Type t, bool includeInactive = false) {
			List<Component> found = new List<Component> ();
			Collect (t, includeInactive, found, true);
			return found.Count > 0 ? found[0] : null;
		}
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) =>
			Array.ConvertAll (GetComponentsInChildren (typeof (T), includeInactive), c => (T)(object)c);
		public Component[] GetComponentsInChildren (Type t, bool includeInactive = false) {
			List<Component> found = new List<Component> ();
			Collect (t, includeInactive, found, false);
			return found.ToArray ();
		}

		/// <summary>Depth first, this object first; inactive objects only when asked.</summary>
		bool Collect (Type t, bool includeInactive, List<Component> found, bool firstOnly) {
			if (m_Destroyed || (!includeInactive && !activeInHierarchy)) return false;
			foreach (Component c in components) {
				if (!c.m_Destroyed && t.IsInstanceOfType (c)) {
					found.Add (c);
					if (firstOnly) return true;
				}
			}
			foreach (Transform child in m_Transform.m_Children.ToArray ()) {
				if (child.gameObject.Collect (t, includeInactive, found, firstOnly) && firstOnly) return true;
			}
			return false;
		}

		/// <summary>Active objects of the running scene only.</summary>
		public static GameObject FindGameObjectWithTag (string tag) => WithTag (tag).FirstOrDefault ();
		/// <summary>
		/// A tag that is not defined just finds nothing in this stub, unlike Unity, which throws
		/// for it.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) => WithTag (tag).ToArray ();
		static IEnumerable<GameObject> WithTag (string tag) => Engine.sceneObjects.Where (g => !g.m_Destroyed && g.m_Tag == tag && g.activeInHierarchy);
	}

	public class Component : Object {
		internal GameObject m_GameObject;
		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject.transform;
		public bool CompareTag (string t) => m_GameObject.CompareTag (t);
		public T GetComponent<T> () => m_GameObject.GetComponent<T> ();
		public Component GetComponent (Type t) => m_GameObject.GetComponent (t);
		public T GetComponentInChildren<T> (bool includeInactive = false) => m_GameObject.GetComponentInChildren<T> (includeInactive);
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T> (includeInactive);
		public Component[] GetComponentsInChildren (Type t, bool includeInactive = false) => m_GameObject.GetComponentsInChildren (t, includeInactive);
	}

	public class Behaviour : Component {
		[SerializeField] internal bool m_Enabled = true;
		/// <summary>
		/// The setter only stores the flag and calls nothing, whereas Unity sends OnEnable or
		/// OnDisable at once when the value changes.
		/// </summary>
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public bool isActiveAndEnabled => m_Enabled && !m_Destroyed && m_GameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour {
		internal bool m_Awoken, m_Started;

		/// <summary>Runs the routine now up to its first yield, then on from the frame loop.</summary>
		public Coroutine StartCoroutine (IEnumerator routine) => Engine.StartCoroutine (this, routine);
		public void StopCoroutine (IEnumerator routine) => Engine.coroutines.RemoveAll (c => c.owner == (object)this && c.routine == routine);
		public void StopAllCoroutines () => Engine.coroutines.RemoveAll (c => c.owner == (object)this);

		public void Invoke (string methodName, float time) => Engine.AddInvoke (this, methodName, time, -1);
		public void InvokeRepeating (string methodName, float time, float repeatRate) => Engine.AddInvoke (this, methodName, time, repeatRate);
		public void CancelInvoke (string methodName) => Engine.invokes.RemoveAll (i => i.owner == (object)this && i.method == methodName);
		public void CancelInvoke () => Engine.invokes.RemoveAll (i => i.owner == (object)this);

		public static void print (object message) => Debug.Log (message);
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int readyFrame;
		internal float resumeTime = -1;
		internal bool endOfFrame;
		internal Coroutine waitFor;
		internal bool done;
	}
	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class Transform : Component {
		[SerializeField] internal Vector3 m_LocalPosition;
		[SerializeField] internal Quaternion m_LocalRotation = Quaternion.identity;
		[SerializeField] internal Vector3 m_LocalScale = Vector3.one;
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform> ();

		internal virtual void CopyValues (Transform t) {
			m_LocalPosition = t.m_LocalPosition;
			m_LocalRotation = t.m_LocalRotation;
			m_LocalScale = t.m_LocalScale;
		}

		/// <summary>Takes the place of t in the hierarchy.</summary>
		internal void Replace (Transform t) {
			CopyValues (t);
			m_Parent = t.m_Parent;
			if (!(m_Parent is null)) m_Parent.m_Children[m_Parent.m_Children.IndexOf (t)] = this;
			m_Children.AddRange (t.m_Children);
			foreach (Transform c in m_Children) c.m_Parent = this;
		}

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent {
			get => m_Parent;
			set => SetParent (value, true);
		}
		public void SetParent (Transform p) => SetParent (p, true);
		public void SetParent (Transform p, bool worldPositionStays) {
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			if (!(m_Parent is null)) m_Parent.m_Children.Remove (this);
			m_Parent = p;
			if (!(p is null)) p.m_Children.Add (this);
			if (worldPositionStays) {
				position = wp;
				rotation = wr;
				m_LocalScale = Div (ws, p is null ? Vector3.one : p.lossyScale);
			}
			Engine.ActiveChanged (gameObject);
		}
		/// <summary>Divides by each axis of the scale; an axis of scale 0 is left as it is.</summary>
		static Vector3 Div (Vector3 v, Vector3 scale) => new Vector3 (Div (v.x, scale.x), Div (v.y, scale.y), Div (v.z, scale.z));
		static float Div (float a, float b) => b == 0 ? a : a / b;

		public int childCount => m_Children.Count;

		public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
		public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
		public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
		public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => m_LocalRotation = Quaternion.Euler (value); }
		public Vector3 lossyScale => m_Parent is null ? m_LocalScale : Vector3.Scale (m_Parent.lossyScale, m_LocalScale);

		public Vector3 position {
			get => m_Parent is null ? m_LocalPosition : m_Parent.TransformPoint (m_LocalPosition);
			set => m_LocalPosition = m_Parent is null ? value : m_Parent.InverseTransformPoint (value);
		}
		public Quaternion rotation {
			get => m_Parent is null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
			set => m_LocalRotation = m_Parent is null ? value : Quaternion.Inverse (m_Parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler (value); }
		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 TransformPoint (Vector3 p) => position + rotation * Vector3.Scale (lossyScale, p);
		public Vector3 InverseTransformPoint (Vector3 p) {
			return Div (Quaternion.Inverse (rotation) * (p - position), lossyScale);
		}
		public Vector3 TransformDirection (Vector3 d) => rotation * d;
		public void LookAt (Vector3 worldPosition) => rotation = Quaternion.LookRotation (worldPosition - position);
	}

	/// <summary>A UI transform; anchoredPosition is the local x and y.</summary>
	public class RectTransform : Transform {
		[SerializeField] internal Vector2 m_SizeDelta = new Vector2 (100, 100);
		public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
		public Vector2 anchoredPosition {
			get => new Vector2 (m_LocalPosition.x, m_LocalPosition.y);
			set => m_LocalPosition = new Vector3 (value.x, value.y, m_LocalPosition.z);
		}
		internal override void CopyValues (Transform t) {
			base.CopyValues (t);
			if (t is RectTransform r) m_SizeDelta = r.m_SizeDelta;
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
	[AttributeUsage (AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)]
	public sealed class HeaderAttribute : Attribute {
		public HeaderAttribute (string header) { }
	}
	[AttributeUsage (AttributeTargets.Field)]
	public sealed class RangeAttribute : Attribute {
		public RangeAttribute (float min, float max) { }
	}
}
