// Stand-in for Unity's engine API (UnityEngine.GUI, GUIStyle, GUIContent, GUISkin, GUIStyleState: immediate-mode
// GUI with no screen); not Unity. Each OnGUI pass collects the buttons and texts drawn; the button whose text the
// player pressed returns true in the next pass. Other controls return their input unchanged.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		static List<string> s_drawn = new List<string>();
		static string s_pressed, s_pressing;

		// Stand-in only: the player's command; the button (or toggle) with this text is clicked in the next pass.
		public static void Press(string text) { s_pressed = text; }
		// Stand-in only: what the last pass drew, one a control: a button or toggle as [gui TEXT], a label or box as
		// label="TEXT", a text field or area as input="TEXT".
		public static IList<string> Drawn { get { return s_drawn.AsReadOnly(); } }
		// Stand-in only: PlayerLoop.Frame calls it before a frame's OnGUI calls.
		public static void BeginPass()
		{
			s_drawn = new List<string>();
			s_pressing = s_pressed;
			s_pressed = null;
		}

		public static bool enabled = true;
		public static GUISkin skin { get; } = new GUISkin();

		static bool Click(string text)
		{
			s_drawn.Add("[gui " + text + "]");
			if (!enabled || text != s_pressing) return false;
			s_pressing = null;
			return true;
		}

		public static bool Button(Rect position, string text) { return Click(text); }
		public static bool Button(Rect position, Texture2D image) { return Click(image != null ? image.name : ""); }
		public static bool Toggle(Rect position, bool value, string text) { return Click(text) ? !value : value; }
		public static void Label(Rect position, string text) { s_drawn.Add("label=\"" + text + "\""); }
		public static void Label(Rect position, Texture2D image) { }
		public static void Box(Rect position, string text, GUIStyle style) { Label(position, text); }
		public static void DrawTexture(Rect position, Texture2D image) { }
		public static string TextField(Rect position, string text) { s_drawn.Add("input=\"" + text + "\""); return text; }
		public static string TextArea(Rect position, string text) { return TextField(position, text); }
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
		public static void EndScrollView() { }
	}

	public class GUISkin
	{
		public GUIStyle box { get; } = new GUIStyle();
	}

	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
		public bool stretchWidth = true;
		public GUIStyleState normal = new GUIStyleState();

		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			fontSize = other.fontSize;
			alignment = other.alignment;
			stretchWidth = other.stretchWidth;
			normal.background = other.normal.background;
		}

		// A plain estimate: half the font size per character and 1.2 of it per line (13 when the size is 0).
		public Vector2 CalcSize(GUIContent content)
		{
			float size = fontSize > 0 ? fontSize : 13;
			string[] lines = (content.text ?? "").Split('\n');
			int longest = 0;
			foreach (string line in lines) longest = Mathf.Max(longest, line.Length);
			return new Vector2(longest * size * 0.5f, lines.Length * size * 1.2f);
		}
	}
}
