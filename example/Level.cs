using UnityEngine;
using System.Reflection;

/// <summary>
/// Builds the game's one level in code, as the engine would load it from the scene: a town of
/// three houses around the player, the fight arena far away, the cameras, the title overlay and
/// the prefabs. Serialized fields are set by name, as the engine sets them.
/// </summary>
public static class Level {

	public static void Build (int level) {
		GameObject controller = Make("GameController", "GameController", Vector3.zero, null);
		GameController game = controller.AddComponent<GameController>();

		GameObject player = Make("Player", "Player", Vector3.zero, null);
		player.AddComponent<CharacterController>();
		player.AddComponent<ThirdPersonController>();
		player.AddComponent<Player>();
		player.AddComponent<MeshRenderer>();
		// Wider than the controller, so a chaser's sight ray meets it first.
		Trigger(Make("PlayerCollider", "Untagged", Vector3.zero, player), 1f);

		GameObject cameraGame = Make("Game Camera", "MainCamera", new Vector3(0f, 15f, -45f), null);
		cameraGame.AddComponent<Camera>();
		cameraGame.AddComponent<AudioListener>();

		GameObject arena = Make("Fight Arena", "Fightmode", new Vector3(1000f, 0f, 0f), null);
		arena.AddComponent<FightMode>();
		GameObject cameraFight = Make("Fight Camera", "Untagged", new Vector3(0f, 2f, -6f), arena);
		cameraFight.AddComponent<Camera>();
		cameraFight.AddComponent<AudioListener>();
		foreach(string fighter in new[] { "Player", "Boyfriend" }) {
			GameObject side = Make(fighter, "Untagged", Vector3.zero, arena);
			foreach(string pose in new[] { "", "Block", "Punch", "ReadyPunch" }) {
				Make(fighter + pose, "Untagged", Vector3.zero, side).AddComponent<MeshRenderer>();
			}
		}

		House("North House", new Vector3(0f, 0f, 30f));
		House("East House", new Vector3(30f, 0f, 0f));
		House("South House", new Vector3(0f, 0f, -25f));

		Instructions instructions = Make("Instructions", "Untagged", Vector3.zero, null).AddComponent<Instructions>();
		foreach(string page in new[] { "title", "instructions", "house", "girlfriend", "bride", "boyfriend" }) {
			Set(instructions, page, Picture(page));
		}
		Set(instructions, "skin", new GUISkin());

		GameObject gameover = Make("Game Over", "Untagged", Vector3.zero, null);
		GameOver overlay = gameover.AddComponent<GameOver>();
		Set(overlay, "title", Picture("title"));
		Set(overlay, "skin", new GUISkin());
		Engine.Prefab(gameover);

		Set(game, "cameraGame", cameraGame);
		Set(game, "cameraFight", cameraFight);
		Set(game, "girlfriend", Npc<Girlfriend>("Girlfriend"));
		Set(game, "bride", Npc<Bride>("Bride"));
		Set(game, "boyfriend", Npc<Boyfriend>("Boyfriend"));
		Set(game, "gameoverPrefab", gameover);
		Set(game, "logo", Picture("logo"));
	}

	/// <summary>
	/// A house facing the middle of the town, with a solid collider that blocks a chaser's sight.
	/// </summary>
	static void House (string name, Vector3 position) {
		GameObject house = Make(name, "Untagged", position, null);
		house.transform.LookAt(Vector3.zero);
		house.AddComponent<CapsuleCollider>().radius = 4f;
		house.AddComponent<Property>();
		Make("Goal", "Untagged", new Vector3(0f, 8f, 0f), house).AddComponent<MeshRenderer>();
		Make("House", "Untagged", Vector3.zero, house).AddComponent<MeshRenderer>();
		Make("HouseInverse", "Untagged", Vector3.zero, house).AddComponent<MeshRenderer>();
		Trigger(Make("Entrance", "Entrance", new Vector3(0f, 0f, 5f), house), 1f);
		Make("PlayerSpawnPoint", "Untagged", new Vector3(0f, 0f, 8f), house);
		Make("NPCSpawnPoint", "Untagged", new Vector3(6f, 0f, 3f), house);
	}

	/// <summary>
	/// A chaser prefab; the bride's ChasePlayer starts disabled, as Bride expects.
	/// </summary>
	static GameObject Npc<T> (string tag) where T : Component, new() {
		GameObject npc = Make(tag, tag, Vector3.zero, null);
		npc.AddComponent<T>();
		npc.AddComponent<ChasePlayer>().enabled = typeof(T) != typeof(Bride);
		npc.AddComponent<CharacterController>();
		npc.AddComponent<MeshRenderer>();
		// Catches within 2.5 units of the player's controller.
		Trigger(Make("NPC Collider", tag, Vector3.zero, npc), 2f);
		Engine.Prefab(npc);
		return npc;
	}

	static GameObject Make (string name, string tag, Vector3 localPosition, GameObject parent) {
		GameObject made = new GameObject(name) { tag = tag };
		if(parent != null) made.transform.parent = parent.transform;
		made.transform.localPosition = localPosition;
		return made;
	}

	static void Trigger (GameObject holder, float radius) {
		CapsuleCollider trigger = holder.AddComponent<CapsuleCollider>();
		trigger.isTrigger = true;
		trigger.radius = radius;
	}

	static Texture2D Picture (string name) {
		return new Texture2D(1, 1) { name = name };
	}

	static void Set (Component target, string field, object value) {
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
}
