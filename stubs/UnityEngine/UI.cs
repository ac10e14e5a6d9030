// Stand-in for the Unity engine (not Unity's code): UI controls, events and the event system, as
// far as the game's scripts use them. Cross-fades reach their target over the given time.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events {
	public delegate void UnityAction ();
	public delegate void UnityAction<T0> (T0 arg0);

	[Serializable]
	public class UnityEvent {
		[NonSerialized] readonly List<UnityAction> calls = new List<UnityAction> ();
		public void AddListener (UnityAction call) => calls.Add (call);
		/// <summary>
		/// Only listeners added in code are called; Unity also calls those set in the inspector.
		/// </summary>
		public void Invoke () {
			foreach (UnityAction call in calls.ToArray ()) call ();
		}
	}

	[Serializable]
	public class UnityEvent<T0> {
		[NonSerialized] readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>> ();
		public void AddListener (UnityAction<T0> call) => calls.Add (call);
		public void Invoke (T0 arg0) {
			foreach (UnityAction<T0> call in calls.ToArray ()) call (arg0);
		}
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem : MonoBehaviour {
		/// <summary>The event system of the running scene.</summary>
		public static EventSystem current {
			get {
				foreach (Component c in Engine.sceneComponents) {
					if (c is EventSystem e && e.isActiveAndEnabled) return e;
				}
				return null;
			}
		}
		/// <summary>The control the user clicked last.</summary>
		public GameObject currentSelectedGameObject { get; private set; }
		public void SetSelectedGameObject (GameObject selected) => currentSelectedGameObject = selected;
	}
}

namespace UnityEngine.UI {
	public class Graphic : MonoBehaviour {
		[SerializeField] internal Color m_Color = Color.white;
		[SerializeField] internal Material m_Material;
		int fade;
		public Color color { get => m_Color; set => m_Color = value; }
		public Material material { get => m_Material; set => m_Material = value; }

		public void CrossFadeColor (Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) {
			if (!useAlpha) targetColor.a = m_Color.a;
			FadeTo (targetColor, duration, ignoreTimeScale);
		}
		public void CrossFadeAlpha (float alpha, float duration, bool ignoreTimeScale) {
			Color target = m_Color;
			target.a = alpha;
			FadeTo (target, duration, ignoreTimeScale);
		}

		/// <summary>A new fade replaces the running one.</summary>
		void FadeTo (Color target, float duration, bool ignoreTimeScale) {
			// Unlike Unity, whose cross-fades tint the CanvasRenderer and leave Graphic.color
			// unchanged, this fade moves color itself.
			int id = ++fade;
			Color from = m_Color;
			float elapsed = 0;
			if (duration <= 0) {
				m_Color = target;
				return;
			}
			Engine.tickers.Add (() => {
				if (m_Destroyed || id != fade) return false;
				elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
				m_Color = Color.Lerp (from, target, elapsed / duration);
				return elapsed < duration;
			});
		}
	}

	public class Text : Graphic {
		[SerializeField] internal string m_Text = "";
		public string text { get => m_Text; set => m_Text = value; }
	}
	public class Image : Graphic { }
	public class RawImage : Graphic { }

	public class Selectable : MonoBehaviour {
		[SerializeField] internal bool m_Interactable = true;
		public bool interactable { get => m_Interactable; set => m_Interactable = value; }
	}

	public class Button : Selectable {
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
	}

	public class Toggle : Selectable {
		public class ToggleEvent : UnityEvent<bool> { }
		[SerializeField] internal bool m_IsOn;
		public ToggleEvent onValueChanged = new ToggleEvent ();
		public bool isOn {
			get => m_IsOn;
			set {
				if (m_IsOn == value) return;
				m_IsOn = value;
				onValueChanged.Invoke (value);
			}
		}
	}

	public class Slider : Selectable {
		public class SliderEvent : UnityEvent<float> { }
		[SerializeField] internal float m_MinValue, m_MaxValue = 1, m_Value;
		public SliderEvent onValueChanged = new SliderEvent ();
		public float minValue { get => m_MinValue; set => m_MinValue = value; }
		public float maxValue { get => m_MaxValue; set => m_MaxValue = value; }
		/// <summary>Kept between minValue and maxValue; a change fires onValueChanged.</summary>
		public float value {
			get => m_Value;
			set {
				float v = Mathf.Clamp (value, m_MinValue, m_MaxValue);
				if (m_Value == v) return;
				m_Value = v;
				onValueChanged.Invoke (v);
			}
		}
	}

	public class Dropdown : Selectable {
		[Serializable]
		public class OptionData {
			public string text;
			public OptionData () { }
			public OptionData (string text) { this.text = text; }
		}
		public class DropdownEvent : UnityEvent<int> { }
		[SerializeField] internal List<OptionData> m_Options = new List<OptionData> ();
		[SerializeField] internal int m_Value;
		public DropdownEvent onValueChanged = new DropdownEvent ();
		public List<OptionData> options { get => m_Options; set => m_Options = value; }
		public int value {
			get => m_Value;
			set {
				int v = Mathf.Clamp (value, 0, m_Options.Count - 1);
				if (m_Value == v) return;
				m_Value = v;
				onValueChanged.Invoke (v);
			}
		}
		public void ClearOptions () {
			m_Options.Clear ();
			m_Value = 0;
		}
		/// <summary>
		/// Does nothing here, whereas Unity copies the selected option's text into the caption.
		/// </summary>
		public void RefreshShownValue () { }
	}

	public class InputField : Selectable {
		public class OnChangeEvent : UnityEvent<string> { }
		[SerializeField] internal string m_Text = "";
		public OnChangeEvent onValueChanged = new OnChangeEvent ();
		public string text {
			get => m_Text;
			set {
				value ??= "";
				if (m_Text == value) return;
				m_Text = value;
				onValueChanged.Invoke (value);
			}
		}
	}
}
