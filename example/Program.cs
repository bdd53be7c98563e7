// The start: plays the engine's part for the game in src/Project. It builds the game's scene from
// the project's own components and prefabs, runs its frames with a little scripted input, prints
// the engine log as it goes, then one line of the resulting state.
using System;
using System.Linq;
using Framework.Sharing;
using Project;
using Project.Actors;
using Project.Actors.Player;
using Project.Display;
using Project.Effects;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	/// <summary>
	/// Layer numbers for the two sides: the player, the guardian prefab and its explosion go on
	/// Good, while the demon and its bolt prefab go on Evil.
	/// </summary>
	const int Good = 8, Evil = 9;

	/// <summary>
	/// Builds a game object with a Collider at the given place and size, outside the scene. It runs
	/// only once passed to Host.Load, so prefabs built with it stay inert and only their clones
	/// act.
	/// </summary>
	static GameObject Solid(string name, Vector3 position, Vector3 scale)
	{
		GameObject built = Host.Build(name);
		built.transform.position = position;
		built.transform.localScale = scale;
		built.AddComponent<Collider>();
		return built;
	}

	static void Main()
	{
		// Host.Load returns the object it was given, so this ServiceProvider is added after the
		// object is already in the scene, and AddComponent awakes it at once.
		Host.Load(Host.Build("Services")).AddComponent<ServiceProvider>();
		Host.Load(Solid("Ground", new Vector3(0, -1, 0), new Vector3(40, 1, 40)));

		// Tagged MainCamera so Camera.main finds it. Turned 90 degrees about x, it looks straight
		// down from y = 20, and screen up maps to world +z. An orthographic size of 10 shows 10
		// world units above and below the centre.
		GameObject camera = Host.Build("Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 20, 0);
		camera.transform.rotation = Quaternion.Euler(90, 0, 0);
		Camera view = camera.AddComponent<Camera>();
		view.orthographic = true;
		view.orthographicSize = 10;
		Host.Load(camera);

		// Prefabs: the bolt and fragment of the demon, the seed and the guardian it turns into.
		GameObject bolt = Solid("Bolt", Vector3.zero, Vector3.one * 0.3f);
		bolt.layer = Evil;
		bolt.AddComponent<BoltLogic>();
		// Built as a child of the bolt, so each clone of the bolt gets its own particle system.
		Host.Build("Particles", bolt).AddComponent<ParticleSystem>();
		GameObject fragment = Host.Build("Fragment");
		fragment.AddComponent<Spinner>();

		GameObject explosion = Host.Build("Explosion");
		explosion.layer = Good;
		// Given to the guardian's Health as its corpse below, so the explosion prefab is only ever
		// cloned, never loaded.
		ExplosionDamage blast = explosion.AddComponent<ExplosionDamage>();
		blast.damageStrength = 0.3f;
		blast.range = 3;
		explosion.AddComponent<DestroyTimer>();

		GameObject guardian = Solid("Fire Guardian", Vector3.zero, Vector3.one);
		guardian.tag = "Good";
		guardian.layer = Good;
		guardian.AddComponent<FireGuardianBrain>();
		guardian.AddComponent<HumanLegs>().moveSpeed = new Framework.StatSystem.Stat(3);
		guardian.AddComponent<Health>().corpse = explosion;
		guardian.AddComponent<Damager>();
		Host.Build("Particles", guardian).AddComponent<ParticleSystem>();

		GameObject seed = Host.Build("Fire Seed");
		TimedTransformation growth = seed.AddComponent<TimedTransformation>();
		growth.time = 2;
		growth.offset = new Vector3(0, 0.2f, 0);
		// The seed grows into a clone of the unloaded guardian prefab after 2 seconds, raised 0.2
		// on y.
		growth.transformationTarget = guardian;

		GameObject player = Solid("Player", Vector3.zero, Vector3.one);
		player.tag = "Good";
		player.layer = Good;
		TwoButtonPlayerInput input = player.AddComponent<TwoButtonPlayerInput>();
		input.inputCamera = view;
		input.fireSeed = seed;
		Stamina stamina = player.AddComponent<Stamina>();
		Health playerHealth = player.AddComponent<Health>();
		playerHealth.maxHealth = new Framework.StatSystem.Stat(3);
		player.AddComponent<HumanLegs>();
		Host.Build("Visual", player).AddComponent<Animator>();
		Host.Load(player);

		GameObject demon = Solid("Demon", new Vector3(5, 0, 3), Vector3.one * 2);
		demon.tag = "Evil";
		demon.layer = Evil;
		DemonBrain brain = demon.AddComponent<DemonBrain>();
		brain.bolt = bolt;
		brain.fragment = fragment;
		brain.earlyTarget = player;
		Health demonHealth = demon.AddComponent<Health>();
		Host.Load(demon);

		GameObject status = Host.Build("Status");
		StatusDisplay display = status.AddComponent<StatusDisplay>();
		display.playerHealth = playerHealth;
		display.playerStamina = stamina;
		display.healthBar = Host.Build("Health Bar", status).AddComponent<RectTransform>();
		display.staminaBar = Host.Build("Stamina Bar", status).AddComponent<RectTransform>();
		Host.Load(status);

		GameObject instructions = Host.Build("Instructions");
		Image panel = instructions.AddComponent<Image>();
		// The display type is looked up by its full name in the assembly of TwoButtonPlayerInput.
		// The InstructionsDisplay component must exist under exactly that name.
		instructions.AddComponent(typeof(TwoButtonPlayerInput).Assembly.GetType("Assets.Project.Scripts.Display.InstructionsDisplay"));
		Host.Load(instructions);

		// Host.Key and Host.Mouse only stage input, which a frame picks up when it starts. A press
		// followed by one played frame is therefore seen for exactly one frame before the release.
		Play("the game starts", 10);
		Host.Key(KeyCode.E, true);
		Play("a key is pressed", 1);
		Host.Key(KeyCode.E, false);
		Play("the instructions fade", 20);
		Host.MousePosition(new Vector3(310, 240, 0));
		Play("the mouse points at the ground at (-3, -2)", 200);
		Host.Mouse(0, true);
		Play("left button down", 1);
		Host.Mouse(0, false);
		Play("left button up: planting", 150);
		Host.MousePosition(new Vector3(450, 180, 0));
		Play("the mouse points at (1.7, -4)", 80);
		Host.Mouse(1, true);
		Play("right button down", 1);
		Host.Mouse(1, false);
		Play("right button up: dashing", 300);

		Console.WriteLine("Player at {0}, stamina {1:F2}, health {2:F2}; demon health {3:F2}; {4} guardians, {5} bolts.",
			player.transform.position, stamina.stamina, playerHealth.health, demonHealth.health,
			UnityEngine.Object.FindObjectsOfType<FireGuardianBrain>().Length, UnityEngine.Object.FindObjectsOfType<BoltLogic>().Length);
	}

	/// <summary>
	/// Counts frames across all Play calls, so the printed frame numbers keep rising through the
	/// script.
	/// </summary>
	static int frame;

	/// <summary>Runs frames and says what appears, goes or changes in the scene.</summary>
	static void Play(string what, int frames)
	{
		Console.WriteLine("[frame {0}] {1}", frame, what);
		for (int i = 0; i < frames; i++)
		{
			// A census is taken around each single frame, and a line is printed only when its text
			// changes. Values are rounded to one decimal, so stamina going from 0.96 to 0.97
			// prints nothing.
			string before = Census();
			Host.Run(1);
			frame++;
			string after = Census();
			if (after != before)
				Console.WriteLine("[frame {0}] {1}", frame, after);
		}
	}

	static string Census()
	{
		// Both Player and Demon must stay in the scene. Find gives null for a destroyed object,
		// and the reads below would then throw.
		GameObject player = GameObject.Find("Player"), demon = GameObject.Find("Demon");
		FireGuardianBrain[] guardians = UnityEngine.Object.FindObjectsOfType<FireGuardianBrain>();
		// Only the first guardian found is measured against the demon, and its distance is rounded
		// to whole units.
		return string.Format("seeds {0}, guardians {1}{2}, bolts {3}; player {4}, stamina {5:F1}, health {6:F1}; demon health {7:F1}",
			UnityEngine.Object.FindObjectsOfType<TimedTransformation>().Length, guardians.Length,
			guardians.Length == 0 ? "" : string.Format(" ({0:F0} from the demon)", Vector3.Distance(guardians[0].transform.position, demon.transform.position)),
			UnityEngine.Object.FindObjectsOfType<BoltLogic>().Length,
			player.GetComponent<TwoButtonPlayerInput>().state, player.GetComponent<Stamina>().stamina,
			player.GetComponent<Health>().health, demon.GetComponent<Health>().health);
	}
}
