// Plays the Unity engine's part: builds the scene that the scripts expect, then runs steps from standard
// input (see README.md), printing what each changed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEditor;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// Steps advance time in frames of this length, so "wait 5" runs 500 frames and every enter,
	/// exit or key step runs one.
	/// </summary>
	const float frame = 0.01f;
	public static GameObject player;
	/// <summary>
	/// The custom editor that Build finds for the Cloud script; the "button" step calls its
	/// OnInspectorGUI.
	/// </summary>
	static Editor inspector;

	/// <summary>
	/// The parent is set before the position, so y and z are world coordinates; the constructor
	/// already registers the object in GameObject.all.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		g.transform.parent = parent?.transform;
		g.transform.position = new Vector3(0, y, z);
		g.SetActive(active);
		return g;
	}

	// Each GameObject field gets a hidden child, but for the one named shown.
	static void Children(MonoBehaviour script, string shown = null, string missing = null)
	{
		// Each public field gets an object named "<script object>.<field>", the names the tests
		// look for; the field named missing keeps its value.
		foreach (var field in script.GetType().GetFields().Where(f => f.Name != missing))
			field.SetValue(script, Make(script.name + "." + field.Name, script.gameObject, field.Name == shown));
	}

	/// <summary>
	/// The cinematic starts hidden, so its scripts get Start only on the first frame after a
	/// trigger shows it; third false builds it without ucuncuYazi.
	/// </summary>
	static GameObject Cinematic(string name, bool third)
	{
		var cinematic = Make(name, active: false);
		Children(cinematic.AddComponent<CinematicController>(), missing: third ? null : "ucuncuYazi");
		var sound = cinematic.AddComponent<CinematicSoundScript>();
		sound.audiosrc = cinematic.AddComponent<AudioSource>();
		sound.whatDoWeDoNowSound = new AudioClip { name = "whatDoWeDoNow" };
		return cinematic;
	}

	public static void Build()
	{
		Engine.Reset();
		player = Make("Player");
		var controller = player.AddComponent<TriggerController>();
		controller.audioSrc = player.AddComponent<AudioSource>();
		controller.sahne1bgmusic = new AudioClip { name = "sahne1" };
		controller.sahne2bgmusic = new AudioClip { name = "sahne2" };
		controller.sahne3bgmusic = new AudioClip { name = "sahne3" };
		controller.map1 = Make("Map1");
		controller.map2 = Make("Map2", active: false);
		controller.map3 = Make("Map3", active: false);
		// The distinct positions, and the rotation below, let the printed "moved Player" line show
		// which of these points the player was put at.
		controller.playerSpawnPoint = Make("PlayerSpawnPoint", z: 100);
		controller.fallRespawnPoint = Make("FallRespawnPoint", y: 5);
		controller.fallRespawnPoint.transform.rotation = new Quaternion(0, 1, 0, 0);
		controller.finishPlayerSpawnPos = Make("FinishPlayerSpawnPos", z: -100);
		controller.creatureAnimator = Make("Creature").AddComponent<Animator>();
		// Disabled here, so enabling it later prints "enabled True".
		controller.creatureAnimator.enabled = false;
		controller.creatureMotionAnimator = Make("CreatureMotion").AddComponent<Animator>();
		controller.pressJumpText = Make("PressJumpText", active: false);
		controller.pressShiftText = Make("PressShiftText", active: false);
		controller.clickToattackText = Make("ClickToAttackText", active: false);
		// Each trigger gets a Collider so that the enter and exit steps can find it by name; only
		// three are also handed to the controller, by index in this list.
		var triggers = new[] { "CreatureTrigger", "Level1CaveTrigger", "BridgeCinematicTrigger", "BridgeAcrossTrigger", "FallTrigger",
			"PressJumpTrigger", "PressShiftSprintTrigger", "ClickToAttackTrigger", "FinishTrigger" }.Select(n => Make(n).AddComponent<Collider>().gameObject).ToArray();
		controller.Level1CaveTrigger = triggers[1];
		controller.bridgeTrigger = triggers[2];
		controller.bridgeAcrossTrigger = triggers[3];
		controller.introCinematic = Cinematic("IntroCinematic", true);
		controller.bridgeTriggerCinematic = Cinematic("BridgeCinematic", true);
		controller.bridgeAcrossCinematic = Cinematic("BridgeAcrossCinematic", false);
		controller.finishCinematic = Make("FinishCinematic", active: false);
		Children(controller.finishCinematic.AddComponent<FinishCinematicScript>(), "image");

		// Prefabs are not in play.
		var prefabs = Make("Prefabs", active: false);
		// The clone has no parent, so unlike its template under the inactive Prefabs object it is
		// active and can be found as "skeleton(Clone)".
		UnityEngine.Object.Instantiate(Make("skeleton", prefabs), new Vector3(0, 0, 50), Quaternion.identity);
		var cloud = Make("Cloud", prefabs).AddComponent<MoveCloud>();
		cloud.moveDir = new Vector3(0, 0, 10);
		cloud.random = 5;
		var field = Make("CloudField", y: 200).AddComponent<Cloud>();
		field.cloud = cloud.transform;
		field.dist = 100;
		field.amount = 3;
		// Takes the first type in the scripts' assembly whose CustomEditor attribute names Cloud
		// and creates it with its parameterless constructor; if there is none, First throws and
		// Build fails.
		inspector = (Editor)Activator.CreateInstance(typeof(Cloud).Assembly.GetTypes().First(t => t.GetCustomAttribute<CustomEditor>()?.type == typeof(Cloud)));
		inspector.target = field;
	}

	/// <summary>
	/// Records each object's own active flag, not activeInHierarchy, so a child hidden only through
	/// its parent is not reported.
	/// </summary>
	static Dictionary<GameObject, (bool shown, string place)> Snap() =>
		GameObject.all.ToDictionary(g => g, g => (g.activeSelf, $"{g.name} {g.transform.position} {g.transform.rotation}"));

	public static void Step(string line)
	{
		// At most two parts keeps spaces in the argument, as in "button New Cloud Field"; a blank
		// line gives an empty step name and reaches the unknown case.
		var words = line.Trim().Split(' ', 2);
		var argument = words.Length > 1 ? words[1] : "";
		var before = Snap();
		try
		{
			switch (words[0])
			{
				case "wait":
					// Rounds to whole frames: "wait 3.02" runs 302, "wait 0.001" none; an
					// unparsable number throws and is printed by the catch below.
					for (var n = Math.Round(double.Parse(argument, CultureInfo.InvariantCulture) / frame); n > 0; n--)
						Engine.Frame(frame);
					break;
				case "key":
					Input.held.Add(Enum.Parse<KeyCode>(argument));
					Engine.Frame(frame);
					Input.held.Clear();
					break;
				case "enter":
				case "exit":
					// Find skips inactive objects, so a trigger hidden by an earlier step prints
					// "no active trigger" instead.
					var trigger = GameObject.Find(argument)?.GetComponent<Collider>();
					if (trigger == null)
					{
						Console.WriteLine("no active trigger " + argument);
						break;
					}
					// The frame run after the message gives Start to any script the message just
					// showed.
					Engine.Send(player, words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", trigger);
					Engine.Frame(frame);
					break;
				case "button":
					// Button clears clicked when the label matches, so a value still set after the
					// GUI pass means no button had that label.
					GUILayout.clicked = argument;
					inspector.OnInspectorGUI();
					if (GUILayout.clicked != null)
						Console.WriteLine("no button " + argument);
					GUILayout.clicked = null;
					break;
				default:
					Console.WriteLine("unknown step " + line);
					break;
			}
		}
		catch (Exception e)
		{
			// Script methods run through reflection, so their exceptions arrive wrapped; the base
			// exception carries the script's own message, and changes made before the throw are
			// still printed.
			Console.WriteLine(e.GetBaseException().Message);
		}
		var after = Snap();
		// A new object or a changed flag prints shown or hidden; otherwise a changed name,
		// position or rotation prints moved.
		foreach (var (g, (shown, place)) in after)
			if (!before.TryGetValue(g, out var was) || was.shown != shown)
				Console.WriteLine((shown ? "shown " : "hidden ") + place);
			else if (was.place != place)
				Console.WriteLine("moved " + place);
		foreach (var was in before.Where(b => !after.ContainsKey(b.Key)))
			Console.WriteLine("destroyed " + was.Value.place);
	}

	static void Main()
	{
		Build();
		for (string line; !Application.quit && (line = Console.ReadLine()) != null;)
			Step(line);
	}
}
