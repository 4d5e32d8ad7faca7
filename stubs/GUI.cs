// Stand-in for the Unity engine's immediate-mode GUI (namespace UnityEngine): nothing is rendered; each
// call is written to Engine.drawn, and a Button takes the frame's click when it falls in its rect.
namespace UnityEngine {
	public class GUIStyle {
		public string name;
		public int fontSize;
	}

	public class GUISkin : Object {
		public GUIStyle[] customStyles;
	}

	public class Event {
		public static Event current { get; } = new Event();
		public Vector2 mousePosition => Engine.mouse;
	}

	public static class GUI {
		public static GUISkin skin;

		public static bool Button(Rect position, string text, GUIStyle style) {
			Engine.drawn.Add($"button {style.name} {position}");
			if (!Engine.click || !position.Contains(Engine.mouse)) return false;
			Engine.click = false;
			return true;
		}

		public static void Label(Rect position, string text, GUIStyle style) => Engine.drawn.Add($"label {style.name} {position} \"{text}\"");

		public static void DrawTexture(Rect position, Texture image) => Engine.drawn.Add($"texture {image.name} {position}");
	}
}
