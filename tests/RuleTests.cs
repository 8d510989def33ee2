/*
 * Plays level 0 through the Play helpers, stepping Engine frames with held keys and clicks, then
 * checks scene objects and the text in GUI.lines. Every test first reloads the level through
 * Play.Start, Begin, Fight, Hitched or Empty, and the assembly attribute keeps the tests from
 * running in parallel over the shared world.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class RuleTests {

	[Fact]
	public void GoalNeverRepeatsAndOtherHousesDoNothing () {
		Play.Start(1);
		Transform goal = Play.Goal();
		// Takes the first house with a Property that is not the goal; standing on its entrance
		// must leave the goal unchanged and spawn no clone.
		Transform other = Engine.objects.First(g => g.GetComponent<Property>() != null && g.transform != goal).transform;
		Play.Player.position = other.FindChild("Entrance").position;
		Engine.Run(1);
		Assert.Equal(goal, Play.Goal());
		Assert.DoesNotContain(Engine.objects, g => g.name.EndsWith("(Clone)"));
		// Twelve times, standing on the goal's entrance for one frame must move the goal to a
		// different house.
		for(int i = 0; i < 12; i++) {
			Play.Player.position = goal.FindChild("Entrance").position;
			Engine.Run(1);
			Assert.NotEqual(goal, Play.Goal());
			goal = Play.Goal();
		}
	}

	[Fact]
	public void ContactBeforeTheChaserIsReadyDoesNothing () {
		Play.Start(5);
		Play.WalkToGoal();
		Play.Touch(Play.Find("Boyfriend(Clone)"));
		Assert.False(Play.CameraOn("Fight Camera"));
		// Seed 1 spawns a girlfriend rather than a boyfriend, so a touch right after reaching the
		// goal, and a bride touch right after she appears, both come before the chaser is ready.
		Play.Start(1);
		Play.WalkToGoal();
		Play.Touch(Play.Find("Girlfriend(Clone)"));
		Assert.Null(Play.Find("Bride(Clone)"));
		Play.Until(() => Play.Find("Bride(Clone)") != null, 600);
		Play.Touch(Play.Find("Bride(Clone)"));
		Assert.DoesNotContain("[RESTART]", GUI.lines);
	}

	[Fact]
	public void BrideTouchingAgainAfterTheGameIsOverMakesNoSecondOverlay () {
		GameObject bride = Play.Hitched();
		Play.Touch(bride);
		Assert.Single(GUI.lines, "[RESTART]");
	}

	[Fact]
	public void PunchLandsOnlyAfterItsWindUpAndABlockStopsDamage () {
		Play.Fight();
		Renderer punch = Play.Find("BoyfriendPunch").GetComponent<Renderer>();
		bool punched = false;
		// Blocks with mouse1 for up to 600 frames and records whether the punch renderer was ever
		// shown.
		for(int i = 0; i < 600; i++, punched |= punch.enabled) Engine.Run(1, "mouse1");
		Assert.True(punched);
		Assert.Contains("Player health:100", GUI.lines);
		// Damage shows after 31 held frames but not after 29.
		Engine.Run(29, "mouse0");
		Assert.Contains("Boyfriend health:100", GUI.lines);
		Engine.Run(2);
		Assert.DoesNotContain("Boyfriend health:100", GUI.lines);
	}

	[Fact]
	public void PlayerBelowZeroGetsTheGameOverOverlay () {
		Play.Fight();
		Play.Until(() => GUI.lines.Contains("[RESTART]"), 6000);
		Assert.Contains("[RESTART]", GUI.lines);
		// Once the overlay is up, the player's health line is gone.
		Assert.DoesNotContain(GUI.lines, line => line.StartsWith("Player health"));
	}

	[Fact]
	public void ChasersHoldStillDuringAFightAndFiveSecondsAfter () {
		Play.Fight();
		Play.Player.position = Play.Goal().FindChild("Entrance").position;
		Engine.Run(1);
		// The last clone is the chaser spawned by reaching the new goal during the fight.
		Transform other = Engine.objects.Last(g => g.name.EndsWith("(Clone)")).transform;
		Vector3 spawn = other.position;
		for(int i = 0; i < 100 && Play.CameraOn("Fight Camera"); i++) Engine.Run(31, "mouse0");
		// After the fight ends, the chaser must still be at its spawn point 290 frames later and
		// must have moved more than one unit 30 frames after that.
		Engine.Run(290);
		Assert.True(Vector3.Distance(spawn, other.position) < 0.01f);
		Engine.Run(30);
		Assert.True(Vector3.Distance(spawn, other.position) > 1f);
	}

	[Fact]
	public void BlockedSightSlowsTheChaserToHalfSpeedTowardWhereHeWasSeen () {
		Play.Start(1);
		Play.WalkToGoal();
		Transform npc = Play.Find("Girlfriend(Clone)").transform;
		Engine.Run(185);
		Vector3 seen = Play.Player.position, house = Play.Find("East House").transform.position;
		// Puts East House between the girlfriend and the player, 8 units past the house on the
		// line from her through it.
		Play.Player.position = house + (house - npc.position).normalized * 8f;
		Engine.Run(2);
		Vector3 before = npc.position;
		Engine.Run(1);
		// 9 units a second over 60 frames, halved, is 0.075 units a frame, checked to two
		// decimals.
		Assert.Equal(9f / 60f / 2f, Vector3.Distance(before, npc.position), 2);
		Assert.True(Vector3.Distance(npc.position, seen) < Vector3.Distance(before, seen));
	}

	[Fact]
	public void SkipOnAMiddlePageResumesTime () {
		Play.Begin(1);
		Engine.Run(1, "x");
		Play.Click("NEXT");
		Play.Click("NEXT");
		Play.Click("SKIP");
		Assert.Empty(GUI.lines);
		Engine.Run(30, "w");
		// 30 frames of "w" reaching z = 3 shows that time runs again.
		Assert.Equal(3f, Play.Player.position.z, 1);
	}

	[Fact]
	public void PlaySoundWithTextThatIsNoNumberThrowsBeforeAnySound () {
		Play.Empty();
		GameObject model = new GameObject("Model");
		AudioSource sound = model.AddComponent<AudioSource>();
		model.AddComponent<CallbackExample>();
		Assert.Throws<FormatException>(() => model.SendMessage("PlaySound", "loud"));
		Assert.False(sound.isPlaying);
	}
}
