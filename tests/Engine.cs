using System;
using System.IO;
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

		protected static GameObject Solid(string name, Vector3 position, Vector3 scale, GameObject parent = null)
		{
			GameObject built = Host.Build(name, parent);
			built.transform.position = position;
			built.transform.localScale = scale;
			built.AddComponent<Collider>();
			return built;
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
