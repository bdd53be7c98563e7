/*
 * On Awake, registers an example "Gun" item definition with the service that
 * ItemDefinitionsLocator returns.
 */
using UnityEngine;
using Framework;
using Framework.ItemSystem;

namespace Framework{
	namespace Experiments{
		public class ExperimentalItemDefinitions : CoreBehaviour {

			protected override void CoreAwake ()
			{
				ItemDefinitionsLocator.Get().AddItemDefinition(new ItemDefinition("Gun", ItemType.Example, "An example gun."));
			}
		}
	}
}
