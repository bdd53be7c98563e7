// Stand-in for the game engine (see README.md): the components that the scripts only set or read.
// Nothing is rendered or animated; the camera maps screen pixels to the world.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;

		/// <summary>The camera of the object tagged MainCamera.</summary>
		public static Camera main
		{
			get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
		}

		/// <summary>The point at position.z in front of the camera under the screen pixel (x, y).</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float halfHeight = orthographic ? orthographicSize : position.z * (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			float across = position.x / Screen.width * 2 - 1, upward = position.y / Screen.height * 2 - 1;
			return transform.position + transform.forward * position.z + transform.right * (across * halfWidth) + transform.up * (upward * halfHeight);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			if (orthographic)
				return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), transform.forward);
			return new Ray(transform.position, ScreenToWorldPoint(new Vector3(position.x, position.y, 1)) - transform.position);
		}
	}

	public class Animator : Behaviour
	{
		internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		Material own;

		/// <summary>Each renderer has its own material, as the engine copies it on first use.</summary>
		public Material material
		{
			get { return own ?? (own = new Material()); }
			set { own = value; }
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class ParticleSystem : Component
	{
		public bool loop = true;
	}

	public class CharacterController : Component
	{
		public void Move(Vector3 motion)
		{
			transform.position += motion;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public Vector3 velocity;
	}

	public class RectTransform : Component
	{
		public Vector2 sizeDelta;
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color = Color.white;
	}
}

namespace UnityEngine.Assertions
{
	/// <summary>Only the namespace is used by src/.</summary>
	public static class Assert
	{
	}
}
