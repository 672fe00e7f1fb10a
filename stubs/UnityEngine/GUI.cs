// Stand-in for Unity's immediate-mode GUI (UnityEngine), not Unity's code: what a pass draws is
// kept as lines of text for the console screen (Player.cs); positions, colours and art are not shown.
namespace UnityEngine
{
	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x; this.y = y; this.width = width; this.height = height;
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	public class Texture2D : Object
	{
		Color[] pixels;

		public Texture2D(int width, int height) { pixels = new Color[width * height]; }

		public void SetPixels(Color[] colors) => colors.CopyTo(pixels, 0);

		public void Apply() { }   // Unity uploads the pixels to the graphics card here: there is none
	}

	public enum TextAnchor { UpperLeft, MiddleLeft, MiddleCenter, MiddleRight }

	public enum ScaleMode { ScaleToFit }

	public class GUIStyleState
	{
		public Color textColor;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public bool richText, wordWrap;
		public Vector2 contentOffset;
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
	}

	public class GUISkin
	{
		public GUIStyle[] customStyles;
		public GUIStyle button = new GUIStyle(), textField = new GUIStyle();
	}

	public enum EventType { KeyDown = 4, keyDown = KeyDown, Repaint = 7 }

	public enum KeyCode { None = 0, Return = 13, Alpha1 = 49, Alpha2, Alpha3, Alpha4, Keypad1 = 257, Keypad2, Keypad3, Keypad4, F10 = 291 }

	public class Event
	{
		public static Event current;
		public EventType type;
		public KeyCode keyCode;
		public bool command, control;
	}

	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) { }   // the console has no size
	}

	public static class GUI
	{
		public static GUISkin skin;

		/// <summary>
		/// Only the text is kept, and empty or null text draws nothing, whereas Unity draws the
		/// label at position in style.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) => Player.Label(text);

		public static bool Button(Rect position, string text) => Player.Button(text);

		public static bool Button(Rect position, string text, GUIStyle style) => Player.Button(text);

		/// <summary>
		/// Unity draws the image as the button face, but here the button is listed under the
		/// texture's name in brackets.
		/// </summary>
		public static bool Button(Rect position, Texture2D image) => Player.Button("(" + image?.name + ")");

		public static bool Button(Rect position, Texture2D image, GUIStyle style) => Button(position, image);

		/// <summary>
		/// Returns the text of the last type command, or else text unchanged, whereas Unity edits
		/// it from the keyboard.
		/// </summary>
		public static string TextField(Rect position, string text, GUIStyle style) => Player.TextField(text);

		public static void DrawTexture(Rect position, Texture2D image) { }   // pictures are not shown

		public static void DrawTexture(Rect position, Texture2D image, ScaleMode scaleMode) { }
	}
}
