/*
 * Item subtype that only forwards its definition and owner to Item.
 */
using UnityEngine;

namespace Framework.ItemSystem
{
	public class ExampleItem : Item
	{
		public ExampleItem(ItemDefinitionlike definition, GameObject owner) : base(definition, owner)
		{

		}
	}
}
