using System;
using UnityEngine;
using Xunit;

// The stand-in's scene is one static world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays level 0 as the start does: frames with held keys and clicks, read off the scene and the
/// screen's text.
/// </summary>
static class Play {

	public static void Begin (int seed) {
		UnityEngine.Random.seed = seed;
		Engine.builder = Level.Build;
		Engine.Load(0);
		Engine.Run(1);
	}

	/// <summary>Past the title overlay, with time running.</summary>
	public static void Start (int seed) {
		Begin(seed);
		Engine.Run(1, "x");
		Click("SKIP");
	}

	/// <summary>A scene with nothing in it, for scripts that the level does not hold.</summary>
	public static void Empty () {
		Engine.builder = level => { };
		Engine.Load(0);
		Time.timeScale = 1f;
	}

	public static void Click (string text) {
		GUI.click = text;
		Engine.Run(1);
	}

	public static GameObject Find (string name) {
		return Engine.objects.Find(g => g.name == name);
	}

	public static Transform Player {
		get { return GameObject.FindGameObjectWithTag("Player").transform; }
	}

	public static bool Shows (Transform house, string part) {
		return house.FindChild(part).GetComponent<Renderer>().enabled;
	}

	public static bool CameraOn (string name) {
		return Find(name).GetComponent<Camera>().enabled;
	}

	/// <summary>The house whose goal sign is up.</summary>
	public static Transform Goal () {
		return Engine.objects.Find(g => g.name == "Goal" && g.activeInHierarchy).transform.parent;
	}

	/// <summary>Holds the keys that lead to the goal's entrance until another house is the goal.</summary>
	public static void WalkToGoal () {
		Transform goal = Goal();
		for(int i = 0; i < 900 && Goal() == goal; i++) {
			Vector3 way = goal.FindChild("Entrance").position - Player.position;
			string across = Math.Abs(way.x) < 0.2f ? "" : way.x > 0f ? "d" : "a";
			string along = Math.Abs(way.z) < 0.2f ? "" : way.z > 0f ? "w" : "s";
			Engine.Run(1, across, along);
		}
	}

	public static void Until (Func<bool> done, int frames) {
		for(int i = 0; i < frames && !done(); i++) Engine.Run(1);
	}

	/// <summary>Steps away and back onto the object, so that a trigger fires anew.</summary>
	public static void Touch (GameObject npc) {
		Player.position = npc.transform.position + new Vector3(50f, 0f, 0f);
		Engine.Run(1);
		Player.position = npc.transform.position;
		Engine.Run(1);
	}

	/// <summary>A boyfriend catches the player, and the fight camera comes on.</summary>
	public static void Fight () {
		Start(5);
		WalkToGoal();
		Until(() => CameraOn("Fight Camera"), 600);
	}

	/// <summary>A girlfriend catches the player, and the bride she becomes catches him too.</summary>
	public static GameObject Hitched () {
		Start(1);
		WalkToGoal();
		Until(() => Find("Bride(Clone)") != null, 600);
		GameObject bride = Find("Bride(Clone)");
		Engine.Run(60, "w");
		Until(() => GUI.lines.Contains("[RESTART]"), 1200);
		return bride;
	}
}
