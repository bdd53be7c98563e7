/*
 * Hands out item type ids, each pairing a number with a factory that builds the matching item
 * class; CreateItem just invokes that factory. Numbers come from a counter in allocation order, so
 * the static constructor gives TestType 0 and Example 1, and ToString prints that number.
 */
using UnityEngine;

namespace Framework.ItemSystem
{
	public static class ItemType
	{
		public delegate Itemlike CreateItemHandler(ItemDefinitionlike definition, GameObject owner);

		public struct Id
		{
			int value;
			CreateItemHandler createItemHandler;

			internal Id(int value, CreateItemHandler handler)
			{
				this.value = value;
				this.createItemHandler = handler;
			}

			public Itemlike CreateItem(ItemDefinitionlike definition, GameObject owner)
			{
				return createItemHandler(definition, owner);
			}

			public override string ToString()
			{
				return string.Empty + value;
			}
		}

		#region Look at Git History for keeping track of values
		public static readonly Id Example;
		#endregion

		static int id;

		public static readonly Id TestType;

		static ItemType()
		{
			#region Source of error! Laziness Alert!
			CreateItemHandler h1 = new CreateItemHandler((ItemDefinitionlike definition, GameObject owner) => { return new Testing.ItemSystem.TestItem(definition, owner); });
			#endregion
			// Reordering these two allocations swaps the numbers of TestType and Example.
			TestType = Allocate(h1);

			CreateItemHandler h2 = new CreateItemHandler((ItemDefinitionlike definition, GameObject owner) => { return new Item(definition, owner); });
			Example = Allocate(h2);
		}

		static Id Allocate(CreateItemHandler handler)
		{
			// Post-increment means the first call returns 0.
			return new Id(id++, handler);
		}
	}
}
