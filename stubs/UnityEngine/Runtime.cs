// Stand-in for the game engine (see README.md): time, input, logging, resources, the application
// and the screen, as far as src/ calls them. Host.cs sets what the engine would set each frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Debug
	{
		/// <summary>
		/// Messages go to standard output, which Engine.Logged captures through Console.SetOut;
		/// Unity writes them to its own console and log.
		/// </summary>
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }

		/// <summary>Nothing is drawn: the segment is recorded in Host.Lines for the frame.</summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
			Host.Lines.Add(new[] { start, end });
		}
	}

	public static class Application
	{
		internal const string DefaultLevel = "Main";

		/// <summary>The folder the program runs in.</summary>
		public static string dataPath
		{
			get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'); }
		}

		public static string loadedLevelName { get; internal set; } = DefaultLevel;

		public static void LoadLevel(string name)
		{
			// Only the name is recorded; Unity also loads that scene and replaces the objects of
			// the current one.
			loadedLevelName = name;
		}

		public static void Quit()
		{
			Host.Quitting = true;
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Only prefabs registered in Scene.prefabs can be found; any other path gives null.
		/// </summary>
		public static Object Load(string path)
		{
			GameObject prefab;
			return Scene.prefabs.TryGetValue(path, out prefab) ? prefab : null;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 800 by 600 pixels, whereas Unity reports the size of the actual
		/// screen or window.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 600; } }
	}

	public enum KeyCode
	{
		E,
		F,
		Q,
		R,
		Escape,
		LeftShift
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Ended
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>Keys (KeyCode), named buttons (string) and mouse buttons (int) held this frame and the last.</summary>
	public static class Input
	{
		internal static readonly HashSet<object> next = new HashSet<object>();
		internal static readonly Dictionary<string, float> nextAxes = new Dictionary<string, float>();
		internal static Vector3 nextMousePosition;
		internal static Touch[] nextTouches = new Touch[0];
		static HashSet<object> held = new HashSet<object>(), before = new HashSet<object>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();

		internal static void Advance()
		{
			before = held;
			held = new HashSet<object>(next);
			axes = new Dictionary<string, float>(nextAxes);
			mousePosition = nextMousePosition;
			touches = nextTouches.ToArray();
		}

		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches { get; private set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static bool anyKey { get { return held.Count > 0; } }

		public static Touch GetTouch(int index) { return touches[index]; }

		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Down(key); }
		public static bool GetKeyUp(KeyCode key) { return Up(key); }
		public static bool GetButtonDown(string buttonName) { return Down(buttonName); }
		public static bool GetButtonUp(string buttonName) { return Up(buttonName); }
		public static bool GetMouseButton(int button) { return held.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return Down(button); }
		public static bool GetMouseButtonUp(int button) { return Up(button); }

		static bool Down(object input) { return held.Contains(input) && !before.Contains(input); }
		static bool Up(object input) { return !held.Contains(input) && before.Contains(input); }
	}
}
