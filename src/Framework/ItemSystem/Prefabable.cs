/*
 * Declares a single accessor that returns a prefab GameObject for the implementer.
 */
using UnityEngine;

namespace Framework.ItemSystem {
	public interface Prefabable {
		GameObject GetPrefab ();
	}
}
