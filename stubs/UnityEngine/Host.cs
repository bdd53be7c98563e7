// Stand-in for the game engine (see README.md). Host is the one host-side API: it builds objects
// as a scene or prefab holds them, loads them into the scene, feeds input and runs frames. Scene is
// the bookkeeping behind it: messages, cloning and destroying.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Each frame lasts one fixed step.</summary>
		public const float FrameTime = 0.02f;

		/// <summary>The lines drawn with Debug.DrawLine during the last frame.</summary>
		public static readonly List<Vector3[]> Lines = new List<Vector3[]>();

		/// <summary>Set by Application.Quit; Run stops there.</summary>
		public static bool Quitting { get; internal set; }

		/// <summary>A game object outside the scene, as a scene or prefab file holds it before it is loaded.</summary>
		public static GameObject Build(string name, GameObject parent = null)
		{
			var built = new GameObject(name, false);
			if (parent != null)
				built.transform.CopyFrom(built.transform, parent.transform);
			return built;
		}

		/// <summary>Makes a built object a prefab that Resources.Load finds under its name.</summary>
		public static GameObject Register(GameObject prefab)
		{
			Scene.prefabs[prefab.name] = prefab;
			return prefab;
		}

		/// <summary>Puts a built object and its children into the scene and awakes them.</summary>
		public static GameObject Load(GameObject built)
		{
			Scene.Enter(built);
			return built;
		}

		public static void Key(KeyCode key, bool down) { Set(key, down); }
		public static void Button(string name, bool down) { Set(name, down); }
		public static void Mouse(int button, bool down) { Set(button, down); }
		public static void MousePosition(Vector3 position) { Input.nextMousePosition = position; }
		public static void Axis(string name, float value) { Input.nextAxes[name] = value; }
		public static void Touches(params Touch[] touches) { Input.nextTouches = touches; }

		static void Set(object input, bool down)
		{
			if (down)
				Input.next.Add(input);
			else
				Input.next.Remove(input);
		}

		public static object Parameter(Animator animator, string name)
		{
			object value;
			animator.parameters.TryGetValue(name, out value);
			return value;
		}

		/// <summary>Runs up to the given number of frames, fewer once Application.Quit is called.</summary>
		public static int Run(int frames)
		{
			int run = 0;
			for (; run < frames && !Quitting; run++)
				Frame();
			return run;
		}

		static void Frame()
		{
			Input.Advance();
			Lines.Clear();
			Time.deltaTime = Time.smoothDeltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour behaviour in Scene.Behaviours())
			{
				if (Scene.started.Add(behaviour))
					Scene.Send(behaviour, "Start");
			}
			Scene.SendStarted("FixedUpdate");
			Physics.Step(Time.deltaTime);
			Scene.SendStarted("Update");
			List<Object> pending = Scene.pendingDestroy.ToList();
			Scene.pendingDestroy.Clear();
			pending.ForEach(Scene.DestroyNow);
		}

		/// <summary>Unloads the scene (OnDestroy for everything in it) and forgets prefabs, input and time.</summary>
		public static void Reset()
		{
			foreach (GameObject root in Scene.objects.Where(o => o.inScene && o.transform.parent == null).ToList())
				Scene.DestroyNow(root);
			Scene.objects.Clear();
			Scene.prefabs.Clear();
			Scene.pendingDestroy.Clear();
			Scene.started.Clear();
			Physics.contacts.Clear();
			Input.next.Clear();
			Input.nextAxes.Clear();
			Input.nextMousePosition = Vector3.zero;
			Input.nextTouches = new Touch[0];
			Input.Advance();
			Input.Advance();
			Time.time = 0;
			Time.timeScale = 1;
			Application.loadedLevelName = Application.DefaultLevel;
			Quitting = false;
		}
	}

	static class Scene
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static readonly List<Object> pendingDestroy = new List<Object>();
		internal static readonly HashSet<Component> started = new HashSet<Component>();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		internal static List<MonoBehaviour> Behaviours()
		{
			return objects.Where(o => o.inScene && !o.destroyed).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => !b.destroyed).ToList();
		}

		internal static void SendStarted(string message)
		{
			foreach (MonoBehaviour behaviour in Behaviours().Where(started.Contains))
			{
				if (!behaviour.destroyed)
					Send(behaviour, message);
			}
		}

		internal static void SendAll(GameObject target, string message, object argument)
		{
			foreach (Component component in target.components.ToList())
			{
				if (!component.destroyed)
					Send(component, message, argument);
			}
		}

		/// <summary>Calls a message of any access, found by name through the class chain.</summary>
		internal static void Send(Component component, string message, object argument = null)
		{
			if (!(component is MonoBehaviour))
				return;
			Type type = component.GetType();
			MethodInfo method;
			string key = type.AssemblyQualifiedName + ":" + message;
			if (!messages.TryGetValue(key, out method))
			{
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
				messages[key] = method;
			}
			if (method == null)
				return;
			try
			{
				method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
			}
		}

		/// <summary>Marks the object and its children as in the scene, then awakes their components.</summary>
		internal static void Enter(GameObject root)
		{
			var entering = new List<GameObject>();
			Collect(root, entering);
			entering.RemoveAll(o => o.inScene);
			entering.ForEach(o => o.inScene = true);
			foreach (GameObject o in entering)
			{
				foreach (Component component in o.components.ToList())
					Send(component, "Awake");
			}
		}

		static void Collect(GameObject root, List<GameObject> found)
		{
			found.Add(root);
			foreach (Transform child in root.transform.children)
				Collect(child.gameObject, found);
		}

		/// <summary>Clones the object and its children with their components' public fields,
		/// pointing references inside the clone at the clone's own parts, then awakes it.</summary>
		internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, null, map);
			clone.name = source.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
			{
				for (Type t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
				{
					foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					{
						object value = field.GetValue(pair.Key);
						Object mapped;
						if (value is Object && map.TryGetValue((Object)value, out mapped))
							value = mapped;
						field.SetValue(pair.Value, value);
					}
				}
			}
			Enter(clone);
			return clone;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var clone = new GameObject(source.name, false);
			clone.tag = source.tag;
			clone.layer = source.layer;
			map[source] = clone;
			map[source.transform] = clone.transform;
			clone.transform.CopyFrom(source.transform, parent);
			foreach (Component component in source.components.Where(c => !(c is Transform) && !c.destroyed))
			{
				var copy = (Component)Activator.CreateInstance(component.GetType(), true);
				clone.Attach(copy);
				map[component] = copy;
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, clone.transform, map);
			return clone;
		}

		/// <summary>Sends OnDestroy, then takes the children that are still attached.</summary>
		internal static void DestroyNow(Object target)
		{
			if (target.destroyed)
				return;
			var gameObject = target as GameObject;
			if (gameObject == null)
			{
				var component = (Component)target;
				if (component.gameObject.inScene)
					Send(component, "OnDestroy");
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				return;
			}
			if (gameObject.inScene)
				SendAll(gameObject, "OnDestroy", null);
			gameObject.destroyed = true;
			gameObject.components.ForEach(c => c.destroyed = true);
			foreach (Transform child in gameObject.transform.children.ToList())
				DestroyNow(child.gameObject);
			if (gameObject.transform.parent != null)
				gameObject.transform.parent.children.Remove(gameObject.transform);
			objects.Remove(gameObject);
		}
	}
}
