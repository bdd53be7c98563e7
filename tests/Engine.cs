using System;
using System.IO;
using Framework.ActorComponents;
using Framework.Experiments;
using Framework.GuardianSaveSystem;
using Framework.ItemSystem;
using Framework.Sharing;
using Framework.StatSystem;
using UnityEngine;
using Xunit;

// The engine stand-in is one static scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>Plays the engine's part for a test: a fresh scene, solid objects, the console log.</summary>
	public abstract class Engine
	{
		protected Engine()
		{
			Host.Reset();
		}

		protected static GameObject Solid(string name, Vector3 position, Vector3 scale)
		{
			GameObject built = Host.Build(name);
			built.transform.position = position;
			built.transform.localScale = scale;
			built.AddComponent<Collider>();
			return built;
		}

		/// <summary>The services, the item definitions and a "Gun" prefab, as the examples use them.</summary>
		protected static void Services()
		{
			GameObject services = Host.Build("Services");
			services.AddComponent<ServiceProvider>();
			services.AddComponent<ExperimentalItemDefinitions>();
			Host.Load(services);
			Host.Register(Host.Build("Gun")).AddComponent<ItemProperties>();
		}

		/// <summary>The example player on the ground, with its camera boom.</summary>
		protected static GameObject ExamplePlayer()
		{
			Services();
			Host.Load(Solid("Ground", Vector3.zero, new Vector3(50, 1, 50)));
			GameObject player = Solid("Player", Vector3.up, Vector3.one);
			player.AddComponent<SaveMarker>();
			player.AddComponent<ExamplePlayerInput>();
			player.AddComponent<PlayerTestMoveLogic>();
			player.AddComponent<Legs>();
			player.AddComponent<Attributes>();
			player.AddComponent<Inventory>().editorItemsToAdd = new[] { "Gun" };
			player.AddComponent<ItemSlot>();
			Host.Load(player);
			Host.Load(Host.Build("Camera")).AddComponent<Camera>();
			Host.Load(Host.Build("Boom")).AddComponent<ThirdPersonBoom>();
			return player;
		}

		/// <summary>Runs the frames and returns what the engine logged meanwhile.</summary>
		protected static string Run(int frames)
		{
			return Logged(() => Host.Run(frames));
		}

		protected static string Logged(Action action)
		{
			TextWriter console = Console.Out;
			var log = new StringWriter();
			Console.SetOut(log);
			try
			{
				action();
			}
			finally
			{
				Console.SetOut(console);
			}
			return log.ToString();
		}

		/// <summary>Holds the input down for one frame, then lets it go for one.</summary>
		protected static void Tap(Action<bool> input)
		{
			input(true);
			Host.Run(1);
			input(false);
			Host.Run(1);
		}
	}
}
