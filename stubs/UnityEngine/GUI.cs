// Stand-in for the Unity engine (not Unity's code): immediate-mode OnGUI. What is drawn in a frame
// is recorded for the host's screen; a button returns true on the pass after the host pressed it.
using System.Collections.Generic;

namespace UnityEngine {
	public static class GUI {
		public delegate void WindowFunction (int id);
		public static Color color = Color.white;
		static List<string> drawn = new List<string> ();
		static string pressed;

		/// <summary>The boxes, windows and buttons of the last frame.</summary>
		public static IReadOnlyList<string> Drawn => drawn;
		/// <summary>The next OnGUI pass that draws a button with this label gets true.</summary>
		public static void Press (string label) => pressed = label;

		internal static void BeginFrame () => drawn = new List<string> ();
		internal static void Reset () {
			drawn = new List<string> ();
			pressed = null;
			color = Color.white;
		}

		public static void Box (Rect position, string text) => drawn.Add ("box: " + text);

		public static bool Button (Rect position, string text) {
			drawn.Add ("button: " + text);
			if (pressed != text) return false;
			pressed = null;
			return true;
		}

		public static Rect Window (int id, Rect clientRect, WindowFunction func, string text) {
			drawn.Add ("window: " + text);
			func (id);
			return clientRect;
		}

		public static void DragWindow (Rect position) { }
	}
}
