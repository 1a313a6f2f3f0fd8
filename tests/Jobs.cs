/*
 * Drives the scene through the same steps as standard input and checks the lines that Step prints,
 * one behaviour of the game's scripts per test. The constructor rebuilds the scene, Run feeds
 * steps to Scene.Step and returns only what they printed, and Shows looks for each expected line
 * in that text. Timings are checked by ending one wait just before the moment and the next just
 * after it, counted in the 0.01 s frames that Step runs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so that the tests sharing the stand-in's state run one after another.
public class Jobs
{
	/// <summary>
	/// xUnit makes a new instance for each test, so each test starts from a fresh Build, which also
	/// clears the engine's static state through Engine.Reset.
	/// </summary>
	public Jobs() => Scene.Build();

	static string Run(params string[] steps)
	{
		// Each Run gets its own writer, so an assertion sees only the output of that call's steps
		// and not of earlier ones.
		var output = new StringWriter();
		Console.SetOut(output);
		foreach (var step in steps)
			Scene.Step(step);
		return output.ToString();
	}

	/// <summary>
	/// Matches substrings, so the tests end a name with " (" to pick the object itself and not its
	/// children, which are named "Name.field".
	/// </summary>
	static void Shows(string output, params string[] lines) => Assert.All(lines, line => Assert.Contains(line, output));

	/// <summary>
	/// Only the copies made by the editor button match; the template is named "Cloud".
	/// </summary>
	static Transform[] Clouds() => GameObject.all.Where(g => g.name == "Cloud(Clone)").Select(g => g.transform).ToArray();

	[Fact]
	public void IntroCaptionsFiveSecondsEachThenEnterHidesIt()
	{
		// Times count from the enter step's frame, when the cinematic's Start runs, so this wait
		// ends 5 s after it.
		Shows(Run("enter Level1CaveTrigger", "wait 5"), "shown IntroCinematic.ikinciYazi");
		Shows(Run("wait 5"), "shown IntroCinematic.ucuncuYazi");
		// Return at 14.9 s changes nothing; at just past 15 s pressEnter is shown and Return hides
		// the cinematic.
		Assert.DoesNotContain("IntroCinematic", Run("wait 4.9", "key Return"));
		Shows(Run("wait 0.1", "key Return"), "shown IntroCinematic.pressEnter", "hidden IntroCinematic (");
		// BridgeAcrossCinematic is built without ucuncuYazi, and its pressEnter appears between 10
		// and 11 s after it starts.
		Assert.DoesNotContain("pressEnter", Run("enter BridgeAcrossTrigger", "wait 10"));
		Shows(Run("wait 1"), "shown BridgeAcrossCinematic.pressEnter");
	}

	[Fact]
	public void VoiceLinePlaysOnce3037SecondsAfterTheCinematicStarts()
	{
		Assert.DoesNotContain("whatDoWeDoNow", Run("enter Level1CaveTrigger", "wait 3.02"));
		// The line must come between 3.02 and 3.05 s after Start, and Assert.Single checks that it
		// comes exactly once in the following 20 s.
		Assert.Single(Run("wait 0.03", "wait 20").Split('\n'), line => line == "IntroCinematic AudioSource plays whatDoWeDoNow");
	}

	[Fact]
	public void FinishCinematicStagesThenCreditsAndQuitAt25Seconds()
	{
		Shows(Run("enter FinishTrigger", "wait 5"), "hidden FinishCinematic.image (", "shown FinishCinematic.yazi2");
		Shows(Run("wait 5"), "shown FinishCinematic.image2", "shown FinishCinematic.yazi3");
		Shows(Run("wait 5"), "shown FinishCinematic.creditsImg");
		Assert.DoesNotContain("quit", Run("wait 9.9"));
		Shows(Run("wait 0.1"), "quit");
	}

	[Fact]
	public void NewCloudFieldOnAFreshFieldMakesAmountCloudsReplacesAndDeletes()
	{
		Run("button New Cloud Field");
		var first = Clouds();
		Assert.Equal(3, first.Length);
		// Build set amount 3 and dist 100, so three clones under CloudField, each within 100 of it
		// on every axis.
		Assert.All(first, cloud => Assert.True(cloud.parent.name == "CloudField" && Math.Abs(cloud.localPosition.x) <= 100
			&& Math.Abs(cloud.localPosition.y) <= 100 && Math.Abs(cloud.localPosition.z) <= 100));
		Run("button New Cloud Field");
		Assert.Equal(3, Clouds().Length);
		Assert.Empty(first.Intersect(Clouds()));
		Run("button Delete Cloud Field");
		Assert.Empty(Clouds());
	}

	[Fact]
	public void CloudsDriftAlongZAtTheirOwnSpeedAndWrapAt1000()
	{
		Run("button New Cloud Field");
		var clouds = Clouds();
		var start = clouds.Select(cloud => cloud.localPosition.z).ToArray();
		Run("wait 1");
		// Build gave the template moveDir z 10 and random 5, so one second of drift is expected
		// between 10 and 15.
		Assert.All(clouds, (cloud, i) => Assert.InRange(cloud.localPosition.z - start[i], 9.99f, 15.01f));
		clouds[0].localPosition = new Vector3(0, 0, 999.99f);
		clouds[1].localPosition = new Vector3(0, 0, -1005);
		// One 0.01 s frame carries the first cloud past 1000, where it wraps to -1000; the one
		// already below -1000 goes to 1000.
		Run("wait 0.01");
		Assert.Equal(-1000, clouds[0].localPosition.z);
		Assert.Equal(1000, clouds[1].localPosition.z);
	}

	[Fact]
	public void CreatureTriggerEnablesTheAnimatorAndSetsWalk() =>
		Shows(Run("enter CreatureTrigger"), "Creature Animator enabled True", "CreatureMotion Animator Walk = True");

	[Fact]
	public void CaveTriggerPlaysTheIntroAndMovesToMap2() =>
		Shows(Run("enter Level1CaveTrigger"), "shown IntroCinematic (", "hidden Level1CaveTrigger", "hidden Map1", "shown Map2",
			"Player AudioSource plays sahne2", "moved Player (0, 0, 100)");

	[Fact]
	public void BridgeTriggerPlaysItsCinematicAndMovesToMap3()
	{
		Shows(Run("enter BridgeCinematicTrigger"), "hidden BridgeCinematicTrigger", "shown BridgeCinematic (", "hidden Map1", "shown Map3",
			"Player AudioSource plays sahne3", "hidden skeleton(Clone)", "moved Player (0, 0, 100)");
		// Rebuilt mid-test to check that the player still moves when the skeleton clone is already
		// hidden.
		Scene.Build();
		GameObject.Find("skeleton(Clone)").SetActive(false);
		Shows(Run("enter BridgeCinematicTrigger"), "moved Player (0, 0, 100)");
	}

	[Fact]
	public void BridgeAcrossTriggerShowsItsCinematicOnce()
	{
		Shows(Run("enter BridgeAcrossTrigger"), "shown BridgeAcrossCinematic (", "hidden BridgeAcrossTrigger");
		// The first entry hid the trigger, so Find no longer sees it.
		Shows(Run("enter BridgeAcrossTrigger"), "no active trigger");
	}

	[Fact]
	public void FallTriggerPutsThePlayerAtTheRespawnPointWithItsRotation() =>
		Shows(Run("enter FallTrigger"), "moved Player (0, 5, 0) (0, 1, 0, 0)");

	[Fact]
	public void HintsShowOnlyWhileInsideTheirZone()
	{
		foreach (var (zone, text) in new[] { ("PressJumpTrigger", "PressJumpText"), ("PressShiftSprintTrigger", "PressShiftText"), ("ClickToAttackTrigger", "ClickToAttackText") })
		{
			Shows(Run("enter " + zone), "shown " + text);
			Shows(Run("exit " + zone), "hidden " + text);
		}
	}

	[Fact]
	public void FinishTriggerStepsBackOneAreaThenPlaysTheEnding()
	{
		Run("enter BridgeCinematicTrigger");
		// Each finish entry puts the player at z -100 and goes back one map, Map3 to Map2, then
		// Map2 to Map1; only from Map1 does it play the ending.
		Shows(Run("enter FinishTrigger"), "hidden Map3", "shown Map2", "moved Player (0, 0, -100)");
		Shows(Run("enter FallTrigger", "enter FinishTrigger"), "hidden Map2", "shown Map1", "moved Player (0, 0, -100)");
		Shows(Run("enter FinishTrigger"), "shown FinishCinematic (");
	}
}
