/*
 * Vector helpers: a masked projection onto a transform's axes, a per-component floor, and a drop
 * to two dimensions.
 */
using UnityEngine;
using Framework;

namespace Framework{
	public static class Vector3Extender{
		/// <summary>
		/// Each term projects onto one of the transform's axes and is scaled by the mask, so a mask
		/// of (1,0,1) removes the part along transform.up.
		/// </summary>
		public static Vector3 ProjectRelative(this Vector3 vector, Transform transform, Vector3 axisMask){
			return (axisMask.x * transform.right * Vector3.Dot(vector, transform.right)) + 
				   (axisMask.y * transform.up * Vector3.Dot(vector, transform.up)) + 
				   (axisMask.z * transform.forward * Vector3.Dot(vector, transform.forward));
		}

		public static Vector3 Floor(this Vector3 vector){
			// Rounds down, so -0.5 becomes -1.
			vector.x = Mathf.Floor (vector.x);
			vector.y = Mathf.Floor (vector.y);
			vector.z = Mathf.Floor (vector.z);
			return vector;
		}

		public static Vector2 ToVector2(this Vector3 vector){
			return new Vector2(vector.x, vector.y);
		}
	}
}
