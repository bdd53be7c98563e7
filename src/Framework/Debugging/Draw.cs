/*
 * Static debug drawing built on Debug.DrawLine. Every caller shares two flags: active turns off
 * every shape, and textsActive also turns off Text. Cube, Cuboid, Mesh and CheckBox break down
 * into single lines, and Mesh reuses Arrow and Text.
 */
using System;
using UnityEngine;

namespace Framework.Debugging
{
	/// <summary>
	/// Quick and dirty drawing for debugging.
	/// </summary>
	[Serializable]
	public class Draw
	{
		/// <summary>
		/// Every drawing method checks this, either directly or through the overload it forwards
		/// to, so On and Off affect all callers at once.
		/// </summary>
		public static bool active = true;
		/// <summary>
		/// Only Text reads this flag, and only after active has also passed.
		/// </summary>
		public static bool textsActive = true;

		public static void On ()
		{
			active = true;
		}

		public static void Off ()
		{
			active = false;
		}

		public static void TextOn ()
		{
			textsActive = true;
		}

		public static void TextOff ()
		{
			textsActive = false;
		}

		public static void Line (Vector3 origin, Vector3 target, Color color)
		{
			if (!active)
				return;

			Debug.DrawLine (origin, target, color);
		}

		public static void Cube (Vector3 position, float size, Color color)
		{
			Cube (position, new Quaternion (0, 0, 0, 0), size, color);
		}

		/// <summary>
		/// position is a corner, not the centre, and the cube reaches size along each rotated local
		/// axis. The vertex index bits give the corner (bit 0 is x, bit 1 is z, bit 2 is y), so
		/// v[5] is (size, size, 0).
		/// </summary>
		public static void Cube (Vector3 position, Quaternion rotation, float size, Color color)
		{
			if (!active)
				return;

			// Verts
			Vector3[] v = new Vector3[8];

			v [0] = position + rotation * new Vector3 (0.0f, 0.0f, 0.0f);
			v [1] = position + rotation * new Vector3 (size, 0.0f, 0.0f);
			v [2] = position + rotation * new Vector3 (0.0f, 0.0f, size);
			v [3] = position + rotation * new Vector3 (size, 0.0f, size);

			v [4] = position + rotation * new Vector3 (0.0f, size, 0.0f);
			v [5] = position + rotation * new Vector3 (size, size, 0.0f);
			v [6] = position + rotation * new Vector3 (0.0f, size, size);
			v [7] = position + rotation * new Vector3 (size, size, size);

			// The four bottom edges come first, then the four verticals, then the four top edges:
			// twelve lines in all.
			Debug.DrawLine (v [0], v [1], color);
			Debug.DrawLine (v [0], v [2], color);
			Debug.DrawLine (v [2], v [3], color);
			Debug.DrawLine (v [1], v [3], color);

			Debug.DrawLine (v [0], v [4], color);
			Debug.DrawLine (v [1], v [5], color);
			Debug.DrawLine (v [2], v [6], color);
			Debug.DrawLine (v [3], v [7], color);

			Debug.DrawLine (v [4], v [5], color);
			Debug.DrawLine (v [4], v [6], color);
			Debug.DrawLine (v [6], v [7], color);
			Debug.DrawLine (v [5], v [7], color);
		}

		/// <summary>
		/// Draws the box between two corners, with the rotation pivoting around min rather than the
		/// centre.
		/// </summary>
		public static void Cuboid (Vector3 min, Vector3 max, Quaternion rotation, Color color)
		{
			if (!active)
				return;

			// The extents from min
			max -= min;

			// Verts
			Vector3[] v = new Vector3[8];

			v [0] = min + rotation * new Vector3 (0.0f, 0.0f, 0.0f);
			v [1] = min + rotation * new Vector3 (max.x, 0.0f, 0.0f);
			v [2] = min + rotation * new Vector3 (0.0f, 0.0f, max.z);
			v [3] = min + rotation * new Vector3 (max.x, 0.0f, max.z);

			v [4] = min + rotation * new Vector3 (0.0f, max.y, 0.0f);
			v [5] = min + rotation * new Vector3 (max.x, max.y, 0.0f);
			v [6] = min + rotation * new Vector3 (0.0f, max.y, max.z);
			v [7] = min + rotation * max;

			Debug.DrawLine (v [0], v [1], color);
			Debug.DrawLine (v [0], v [2], color);
			Debug.DrawLine (v [2], v [3], color);
			Debug.DrawLine (v [1], v [3], color);

			Debug.DrawLine (v [0], v [4], color);
			Debug.DrawLine (v [1], v [5], color);
			Debug.DrawLine (v [2], v [6], color);
			Debug.DrawLine (v [3], v [7], color);

			Debug.DrawLine (v [4], v [5], color);
			Debug.DrawLine (v [4], v [6], color);
			Debug.DrawLine (v [6], v [7], color);
			Debug.DrawLine (v [5], v [7], color);
		}

		public static void Text (Vector3 position, string str)
		{
			if (!active || !textsActive)
				return;

			FindTextsIndex (str);
		}

		private static int FindTextsIndex (string str)
		{
			return -1;
		}

		/// <summary>
		/// Simple three sided mesh outline with arrows pointing towards next vertex
		/// </summary>
		public static void Mesh (Vector3[] vertices, int[] triangles, Vector3 position, float scale)
		{
			if (!active)
				return;

			// Indices are read in groups of three. One or two trailing indices are ignored because
			// of the integer division, and every index must fall within vertices.
			for (int i = 0; i < triangles.Length / 3; i++) {
				//Horrible indexing..
				int index = i * 3;

				Debug.DrawLine (position + vertices [triangles [index]] * scale, position + vertices [triangles [index + 1]] * scale, Color.blue);
				Debug.DrawLine (position + vertices [triangles [index + 1]] * scale, position + vertices [triangles [index + 2]] * scale, Color.blue);
				Debug.DrawLine (position + vertices [triangles [index + 2]] * scale, position + vertices [triangles [index]] * scale, Color.blue);
				
				// Each arrow runs from a vertex 75% of the way to the next one, so together the
				// arrows show the triangle's winding order.
				Arrow (position + vertices [triangles [index]] * scale, Vector3.Lerp (position + vertices [triangles [index]] * scale, position + vertices [triangles [index + 1]] * scale, 0.75f), Color.blue);
				Arrow (position + vertices [triangles [index + 1]] * scale, Vector3.Lerp (position + vertices [triangles [index + 1]] * scale, position + vertices [triangles [index + 2]] * scale, 0.75f), Color.blue);
				Arrow (position + vertices [triangles [index + 2]] * scale, Vector3.Lerp (position + vertices [triangles [index + 2]] * scale, position + vertices [triangles [index]] * scale, 0.75f), Color.blue);
			}

			// Labels every vertex as V0, V1 and so on, including vertices that no triangle uses.
			for (int i = 0; i < vertices.Length; i++) {
				Text (position + vertices [i] * scale, "V" + i);
			}
		}

		/// <summary>
		/// Draws an arrow to illustrate the direction of a line
		/// </summary>
		public static void Arrow (Vector3 origin, Vector3 target, Color color)
		{
			if (!active)
				return;

			Debug.DrawLine (origin, target, color);
			// The barb starts at the tip and points back toward origin, tilted 30 degrees about
			// world X, at one fifth of the line's length: a 10-unit arrow gets a 2-unit barb.
			Debug.DrawLine (target, target + Quaternion.Euler (30, 0, 0) * Vector3.Normalize (origin - target) * Vector3.Distance (origin, target) * 0.2f, color);
		}

		/// <summary>
		/// Draw an axis widget similar to what appears in the Scene editor to signify a space, joint or model imported bone.
		/// </summary>
		public static void Axis (Vector3 position)
		{
			if (!active)
				return;

			// Each arm is 0.25 units long, coloured as in the editor: forward blue, up green,
			// right red.
			Debug.DrawLine (position, position + Vector3.forward * 0.25f, Color.blue);
			Debug.DrawLine (position, position + Vector3.up * 0.25f, Color.green);
			Debug.DrawLine (position, position + Vector3.right * 0.25f, Color.red);
		}

		/// <summary>
		/// Draws the same widget with one colour for all three arms.
		/// </summary>
		public static void Axis (Vector3 position, Color color)
		{
			if (!active)
				return;

			Debug.DrawLine (position, position + Vector3.forward * 0.25f, color);
			Debug.DrawLine (position, position + Vector3.up * 0.25f, color);
			Debug.DrawLine (position, position + Vector3.right * 0.25f, color);
		}

		public static void CheckBox (Vector3 position, bool state, Color color)
		{
			if (!active)
				return;

			// The box is 0.2 units square and extends up and toward negative X from position.
			Vector3 right = Vector3.right;

			Vector3 tl = position + Vector3.up * 0.2f;
			Vector3 bl = position;

			Vector3 tr = position + Vector3.up * 0.2f - right * 0.2f;
			Vector3 br = position - right * 0.2f;

			Debug.DrawLine (tl, tr, color);
			Debug.DrawLine (bl, tl, color);
			Debug.DrawLine (bl, br, color);
			Debug.DrawLine (br, tr, color);

			// A ticked box gets one diagonal, from position to the opposite top corner.
			if (state)
				Debug.DrawLine (bl, tr, color);
		}
	}
}
