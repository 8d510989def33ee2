// Stand-in for the Unity engine: the frame loop that the host drives, and time, input, random
// numbers and level loading, written from what the game's scripts and the start call. It is no
// part of the game.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// The host's side of the engine: the scene's objects, the level builder and the frames.
	/// </summary>
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static Action<int> builder;
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static bool loading;
		internal static int pendingLevel = -1;

		internal class Invocation {
			internal MonoBehaviour target;
			internal string method;
			internal float next, rate;
		}

		/// <summary>Empties the scene, runs the builder, then wakes every object once all exist.</summary>
		public static void Load (int level) {
			objects.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			Physics.contacts.Clear();
			loading = true;
			builder(level);
			loading = false;
			foreach(GameObject g in objects.ToArray()) if(g.transform.parent == null) Awake(g);
		}

		/// <summary>Takes an object and its children out of the scene, to be copied by Instantiate.</summary>
		public static void Prefab (GameObject root) {
			objects.Remove(root);
			foreach(Transform child in root.transform.children) Prefab(child.gameObject);
		}

		/// <summary>Runs frames with the keys and buttons held; they are pressed in the first one.</summary>
		public static void Run (int frames, params string[] keys) {
			Input.held = new HashSet<string>(keys);
			for(int i = 0; i < frames; i++) {
				Input.down = i == 0 ? Input.held : new HashSet<string>();
				Frame();
			}
		}

		static void Frame () {
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			Physics.Step();
			Broadcast("Start");
			Broadcast("Update");
			foreach(Invocation call in invokes.ToArray()) {
				if(call.target.destroyed) invokes.Remove(call);
				else for(; call.next <= Time.time; call.next += call.rate) Send(call.target, call.method, null);
			}
			// OnGUI runs once for the input event, where a clicked button returns true, and once to
			// repaint the screen that the host prints.
			Broadcast("OnGUI");
			GUI.click = null;
			GUI.lines.Clear();
			Broadcast("OnGUI");
			foreach(Object o in destroyQueue.ToArray()) Remove(o);
			destroyQueue.Clear();
			if(pendingLevel >= 0) {
				int level = pendingLevel;
				pendingLevel = -1;
				Load(level);
				Frame();
			}
		}

		static void Broadcast (string message) {
			foreach(GameObject g in objects.ToArray()) {
				foreach(Component c in g.components.ToArray()) {
					MonoBehaviour b = c as MonoBehaviour;
					if(b == null || !b.enabled || !g.activeInHierarchy || destroyQueue.Contains(b) || destroyQueue.Contains(g)) continue;
					// Start runs once, before the behaviour's first Update or OnGUI.
					if(!b.started) {
						b.started = true;
						Send(b, "Start", null);
					}
					if(message != "Start") Send(b, message, null);
				}
			}
		}

		internal static void Awake (GameObject root) {
			if(root.activeInHierarchy) root.SendMessage("Awake");
			foreach(Transform child in root.transform.children.ToArray()) Awake(child.gameObject);
		}

		internal static void Send (Component target, string method, object value) {
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m == null) return;
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		static void Remove (Object o) {
			o.destroyed = true;
			GameObject g = o as GameObject;
			if(g == null) {
				((Component)o).gameObject.components.Remove((Component)o);
				return;
			}
			objects.Remove(g);
			g.transform.parent = null;
			foreach(Component c in g.components) c.destroyed = true;
			foreach(Transform child in g.transform.children.ToArray()) Remove(child.gameObject);
		}
	}

	public static class Time {
		/// <summary>A frame lasts 1/60 s of real time.</summary>
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		internal static float time;
	}

	public static class Input {
		internal static HashSet<string> held = new HashSet<string>();
		internal static HashSet<string> down = new HashSet<string>();

		public static bool anyKey {
			get { return held.Count > 0; }
		}

		public static bool GetMouseButton (int button) {
			return held.Contains("mouse" + button);
		}

		public static bool GetMouseButtonDown (int button) {
			return down.Contains("mouse" + button);
		}

		/// <summary>"Horizontal" from A/D and left/right, "Vertical" from S/W and down/up.</summary>
		public static float GetAxis (string axisName) {
			bool horizontal = axisName == "Horizontal";
			return (Held(horizontal ? "d" : "w", horizontal ? "right" : "up") ? 1f : 0f)
				- (Held(horizontal ? "a" : "s", horizontal ? "left" : "down") ? 1f : 0f);
		}

		static bool Held (string key, string arrow) {
			return held.Contains(key) || held.Contains(arrow);
		}
	}

	public static class Random {
		static System.Random generator = new System.Random();

		public static int seed {
			set { generator = new System.Random(value); }
		}

		/// <summary>The upper bound is excluded.</summary>
		public static int Range (int min, int max) {
			return generator.Next(min, max);
		}

		public static float Range (float min, float max) {
			return min + (float)generator.NextDouble() * (max - min);
		}
	}

	public static class Mathf {
		public static int FloorToInt (float f) {
			return (int)MathF.Floor(f);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}
	}

	public static class Application {
		/// <summary>At the end of the frame, runs the host's builder for the level and its first frame.</summary>
		public static void LoadLevel (int index) {
			Engine.pendingLevel = index;
		}
	}

	public static class Screen {
		public static int width {
			get { return 1024; }
		}

		public static int height {
			get { return 768; }
		}
	}
}
