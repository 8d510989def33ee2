using System;
using UnityEngine;

/// <summary>
/// Does the engine's part: loads level 0 and runs frames on typed lines, printing the screen after
/// each. A line holds keys or buttons (w a s d up down left right mouse0 mouse1, or any other key)
/// and a number of frames, one by default; "click TEXT" clicks a GUI button. An optional first
/// argument seeds Random.
/// </summary>
public static class Program {

	public static void Main (string[] args) {
		if(args.Length > 0) UnityEngine.Random.seed = int.Parse(args[0]);
		Engine.builder = Level.Build;
		Engine.Load(0);
		Engine.Run(1);
		Print();
		string line;
		while((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if(words.Length > 0 && words[0] == "click") {
				GUI.click = line.Trim().Substring(5).Trim();
				Engine.Run(1);
			} else if(words.Length > 0 && int.TryParse(words[^1], out int frames)) {
				Engine.Run(frames, words[..^1]);
			} else {
				Engine.Run(1, words);
			}
			Print();
		}
	}

	/// <summary>
	/// The camera that is on, the renderers it sees within 100 units, and the frame's GUI.
	/// </summary>
	static void Print () {
		Camera camera = null;
		foreach(GameObject g in Engine.objects) {
			Camera c = g.GetComponent<Camera>();
			if(c != null && c.enabled) camera = c;
		}
		Console.WriteLine("camera: " + camera.gameObject.name);
		foreach(GameObject g in Engine.objects) {
			Renderer body = g.GetComponent<Renderer>();
			if(body == null || !body.enabled || !g.activeInHierarchy) continue;
			if(Vector3.Distance(g.transform.position, camera.transform.position) > 100f) continue;
			string name = g.transform.parent == null ? g.name : g.transform.parent.gameObject.name + "/" + g.name;
			Console.WriteLine("  " + name + " at " + g.transform.position + " facing " + Mathf.FloorToInt(g.transform.eulerAngles.y));
		}
		foreach(string text in GUI.lines) Console.WriteLine("  | " + text.Replace("\n", " / "));
	}
}
