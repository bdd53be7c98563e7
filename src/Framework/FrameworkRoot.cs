/*
 * Declares a callback delegate for core actions and two small contracts: component lookup limited
 * to CoreBehaviour subtypes, and cloning.
 */
using UnityEngine;

namespace Framework {
	public delegate void ActionHandler (CoreAction action);

	public interface CoreBehaviourGetterlike {
		EntityComponentType GetEntityComponent<EntityComponentType>()
			where EntityComponentType : CoreBehaviour;
	}

	public interface NullComponentlike {
		object Clone ();
	}
}
