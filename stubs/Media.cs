// Stand-in for the Unity engine: renderers, cameras, sound and the immediate-mode GUI, written
// from what the game's scripts and the start call. Textures are blank placeholders, and the GUI
// records each frame's drawing as lines of text for the host to print. It is no part of the game.
using System.Collections.Generic;

namespace UnityEngine {

	public class Renderer : Behaviour {
		Material own;

		public Material material {
			get { return own ?? (own = new Material()); }
		}
	}

	public class MeshRenderer : Renderer {
	}

	public class Material {
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class Camera : Behaviour {
		/// <summary>The camera on the object tagged "MainCamera".</summary>
		public static Camera mainCamera {
			get { return GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>(); }
		}
	}

	public class AudioListener : Behaviour {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}
	}

	public class Texture2D : Object {
		public Texture2D (int width, int height) {
		}

		public void SetPixel (int x, int y, Color color) {
		}

		public void Apply () {
		}
	}

	public class GUIStyle {
	}

	public class GUISkin : Object {
		public GUIStyle label = new GUIStyle();
		public GUIStyle button = new GUIStyle();
	}

	public static class GUI {
		/// <summary>This frame's drawing: texture names, label texts and [button] texts.</summary>
		public static List<string> lines = new List<string>();
		/// <summary>The text of the button the host clicks in the next frame.</summary>
		public static string click;
		public static Color color;

		public static void DrawTexture (Rect position, Texture2D image) {
			if(image.name != null) lines.Add("picture: " + image.name);
		}

		public static void Label (Rect position, string text) {
			lines.Add(text);
		}

		public static void Label (Rect position, string text, GUIStyle style) {
			lines.Add(text);
		}

		public static bool Button (Rect position, string text, GUIStyle style) {
			lines.Add("[" + text + "]");
			return text == click;
		}
	}
}
