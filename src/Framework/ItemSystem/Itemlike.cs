/*
 * Extends the item definition contract with a settable definition, an owning GameObject, and
 * notifications for entering or leaving an inventory.
 */
using UnityEngine;

namespace Framework.ItemSystem {
	public interface Itemlike : ItemDefinitionlike {
		void SetDefinition (ItemDefinitionlike definition);
		GameObject GetOwner ();
		void SetOwner (GameObject owner);
		void LeaveInventory ();
		void EnterInventory ();
	}

}
