/*
 * Checks each job of the game by building a scene with a Play helper and then stepping the stub
 * engine with Engine.Run, reading positions from transforms and the screen from GUI.lines.
 * Expected numbers follow the stub's frame of timeScale / 60 seconds: at timeScale 1 the player
 * walks 6 units a second, so 30 frames with a key held move it 3 units. xUnit's Assert.Equal with
 * a precision rounds both values to that many decimals before comparing them.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of the game, through the level as the start builds it.</summary>
public class JobTests {

	[Fact]
	public void TitlePagesPauseTheGameUntilStart () {
		Play.Begin(1);
		Assert.Contains("PRESS ANYTHING TO START", GUI.lines);
		// While the title page shows, 30 frames with W held must leave the player at z 0.
		Engine.Run(30, "w");
		Assert.Equal(0f, Play.Player.position.z);
		Assert.Contains("picture: instructions", GUI.lines);
		foreach(string page in new[] { "house", "girlfriend", "bride", "boyfriend" }) {
			Play.Click("NEXT");
			Assert.Contains("picture: " + page, GUI.lines);
		}
		Play.Click("START GAME");
		Assert.Empty(GUI.lines);
		// After START GAME the same 30 frames move the player 30 × 6 / 60 = 3 units north.
		Engine.Run(30, "w");
		Assert.Equal(3f, Play.Player.position.z, 1);
	}

	[Fact]
	public void KeysWalkThePlayer () {
		Play.Start(1);
		// 60 frames of W move the player 6 units along z, then 30 frames of the left arrow move it
		// 3 units along −x. Each Run replaces the held keys, so the two moves never mix into a
		// diagonal.
		Engine.Run(60, "w");
		Engine.Run(30, "left");
		Assert.Equal(6f, Play.Player.position.z, 1);
		Assert.Equal(-3f, Play.Player.position.x, 1);
	}

	[Fact]
	public void OneHouseShowsItsSpinningGoalSign () {
		Play.Start(1);
		// Across the three houses, exactly one Goal sign may be active.
		Assert.Single(Engine.objects, g => g.name == "Goal" && g.activeInHierarchy);
		Transform sign = Play.Goal().FindChild("Goal");
		float before = sign.eulerAngles.y;
		Engine.Run(60);
		// 60 frames are one second, so the sign turns 45 degrees a second. Adding 360 and taking
		// the remainder handles the case where eulerAngles wraps past 0 or 360.
		Assert.Equal(45f, (sign.eulerAngles.y - before + 360f) % 360f, 1);
	}

	[Fact]
	public void ReachingTheGoalSpawnsAChaserAndMovesTheGoal () {
		Play.Start(1);
		Transform house = Play.Goal();
		Play.WalkToGoal();
		// The player must be put back at the spawn point of the house it reached, within 0.2
		// units.
		Assert.True(Vector3.Distance(house.FindChild("PlayerSpawnPoint").position, Play.Player.position) < 0.2f);
		Assert.True(Vector3.Distance(house.FindChild("NPCSpawnPoint").position, Play.Find("Girlfriend(Clone)").transform.position) < 0.01f);
		Assert.NotEqual(house, Play.Goal());
	}

	[Fact]
	public void HousesBetweenPlayerAndCameraTurnSeeThrough () {
		Play.Start(1);
		Transform north = Play.Find("North House").transform, south = Play.Find("South House").transform;
		Assert.True(Play.Shows(south, "HouseInverse") && !Play.Shows(south, "House"));
		Assert.True(Play.Shows(north, "House") && !Play.Shows(north, "HouseInverse"));
		Engine.Run(400, "w");
		Assert.True(Play.Shows(north, "HouseInverse") && !Play.Shows(north, "House"));
	}

	[Fact]
	public void ChaserTurnsThenRunsAtThePlayer () {
		Play.Start(1);
		Play.WalkToGoal();
		Transform npc = Play.Find("Girlfriend(Clone)").transform;
		Vector3 spawn = npc.position;
		for(int i = 0; i < 170; i++) {
			Quaternion before = npc.rotation;
			Engine.Run(1);
			// The chaser may turn at most 2.51 degrees a frame, about 150 degrees a second.
			// Through these 170 frames it must also stay at its spawn point.
			Assert.True(Quaternion.Angle(before, npc.rotation) <= 2.51f);
		}
		Assert.True(Vector3.Distance(spawn, npc.position) < 0.01f);
		float away = Vector3.Distance(npc.position, Play.Player.position);
		Engine.Run(30);
		// In the next 30 frames, half a second, the chaser must close more than 2 units, so it
		// runs faster than 4 units a second.
		Assert.True(away - Vector3.Distance(npc.position, Play.Player.position) > 2f);
	}

	[Fact]
	public void CaughtGirlfriendTurnsIntoABride () {
		Play.Start(1);
		Play.WalkToGoal();
		Vector3 last = Vector3.zero;
		// This loop records where the girlfriend was in the last frame before she disappears. The
		// bride must appear at that x and z, to 3 decimals; height is not compared.
		for(GameObject girlfriend; (girlfriend = Play.Find("Girlfriend(Clone)")) != null; Engine.Run(1)) last = girlfriend.transform.position;
		Transform bride = Play.Find("Bride(Clone)").transform;
		Assert.Equal(last.x, bride.position.x, 3);
		Assert.Equal(last.z, bride.position.z, 3);
	}

	[Fact]
	public void BrideCatchesThePlayerAndTheGameIsOver () {
		Play.Start(1);
		Play.WalkToGoal();
		Play.Until(() => Play.Find("Bride(Clone)") != null, 600);
		Transform bride = Play.Find("Bride(Clone)").transform;
		Vector3 spot = bride.position;
		float highest = 0f;
		// For 290 frames the bride must not move in x, and her height must at some point pass 1
		// unit.
		for(int i = 0; i < 290; i++, Engine.Run(1)) {
			highest = Math.Max(highest, bride.position.y);
			Assert.Equal(spot.x, bride.position.x, 3);
		}
		Assert.True(highest > 1f);
		Engine.Run(60, "w");
		Play.Until(() => GUI.lines.Contains("[RESTART]"), 1200);
		Assert.Contains("GAME OVER\nYou got hitched", GUI.lines);
		Assert.False(Play.Player.GetComponent<ThirdPersonController>().enabled);
		Assert.Null(bride.GetComponent<ChasePlayer>());
		Engine.Run(300, "s");
		Vector3 apart = bride.position - Play.Player.position;
		// After 300 frames of S, the horizontal gap between the bride and the player, rounded to 1
		// decimal, must be 2.0. That means a true value from 1.95 up to 2.05.
		Assert.Equal(2f, new Vector3(apart.x, 0f, apart.z).magnitude, 1);
	}

	[Fact]
	public void FistFightWonKnocksTheBoyfriendOut () {
		Play.Fight();
		GameObject boyfriend = Play.Find("Boyfriend(Clone)");
		Assert.False(Play.CameraOn("Game Camera"));
		Assert.Contains("Boyfriend health:100", GUI.lines);
		// Each burst presses mouse0 in its first frame and holds it for 30 more. The loop allows
		// up to 100 bursts, 3100 frames, for the fight camera to switch off.
		for(int i = 0; i < 100 && Play.CameraOn("Fight Camera"); i++) Engine.Run(31, "mouse0");
		Assert.True(Play.CameraOn("Game Camera"));
		Assert.DoesNotContain(GUI.lines, line => line.StartsWith("Boyfriend health"));
		Assert.Null(boyfriend.GetComponent<ChasePlayer>());
		Assert.Null(boyfriend.GetComponent<CharacterController>());
		Assert.NotNull(boyfriend.GetComponent<Rigidbody>());
	}

	[Fact]
	public void RestartShowsTheTitlePageAndANewGoal () {
		Play.Hitched();
		Play.Click("RESTART");
		Assert.Contains("PRESS ANYTHING TO START", GUI.lines);
		Assert.Null(Play.Find("Bride(Clone)"));
		Assert.Single(Engine.objects, g => g.name == "Goal" && g.activeInHierarchy);
	}

	[Fact]
	public void BouquetFliesUntilItHitsThenFalls () {
		Play.Empty();
		// Both colliders have the stub's default radius of 0.5, so the bouquet touches the wall
		// once its z passes 9.
		new GameObject("Wall").AddComponent<CapsuleCollider>().transform.position = new Vector3(0f, 1f, 10f);
		GameObject bouquet = new GameObject("Bouquet");
		bouquet.transform.position = new Vector3(0f, 1f, 0f);
		bouquet.AddComponent<Rigidbody>().useGravity = false;
		bouquet.AddComponent<CapsuleCollider>();
		bouquet.AddComponent<Bouquet>();
		Engine.Run(60);
		// With gravity off, the bouquet keeps its height of 1 while it flies.
		Assert.Equal(1f, bouquet.transform.position.y);
		Assert.True(bouquet.transform.position.z > 5f);
		Engine.Run(120);
		Assert.Equal(0f, bouquet.transform.position.y);
		// This brings the total to 60 + 120 + 1620 = 1800 frames, which is 30 seconds. The bouquet
		// must still exist then, and it must be gone after one more frame, because Destroy takes
		// effect at the end of a frame.
		Engine.Run(30 * 60 - 180);
		Assert.Contains(bouquet, Engine.objects);
		Engine.Run(1);
		Assert.DoesNotContain(bouquet, Engine.objects);
	}

	[Fact]
	public void AnimationEventsPlayTheSoundAndTurnYellow () {
		Play.Empty();
		GameObject model = new GameObject("Model");
		AudioSource sound = model.AddComponent<AudioSource>();
		model.AddComponent<MeshRenderer>();
		model.AddComponent<CallbackExample>();
		// The volume is passed as the string "0.5" and must arrive as the float 0.5.
		model.SendMessage("PlaySound", "0.5");
		Assert.Equal(0.5f, sound.volume);
		Assert.True(sound.isPlaying);
		model.SendMessage("ChangeToYellow");
		// Color defines no equality of its own, so this compares all four fields exactly against
		// the stub's yellow.
		Assert.Equal(Color.yellow, model.GetComponent<Renderer>().material.color);
	}
}
