using UnityEngine;

namespace Framework.ItemSystem {
	public interface ItemDefinitionlike {
		string GetName ();
		ItemType.Id GetItemType ();
		string GetDescription ();
		/** Equivalent of a clone function that describe how to create a
		new world application from a definition if/when it is picked up. */
		Itemlike CreateItemInstance (GameObject owner);
	}

}
