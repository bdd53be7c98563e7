/*
 * Registry of definitions keyed by name. Adding a second definition with the same name throws, and
 * looking up an unknown name throws ArgumentException rather than returning null.
 */
using System;
using System.Collections.Generic;

namespace Framework.ItemSystem
{
	public class ItemDefinitions
	{
		Dictionary<string, ItemDefinitionlike> itemDefinitions = new Dictionary<string, ItemDefinitionlike>();

		public void AddItemDefinition(ItemDefinitionlike itemDefinition)
		{
			itemDefinitions.Add(itemDefinition.GetName(), itemDefinition);
		}

		public ItemDefinitionlike GetItemDefinition(string name)
		{
			if (itemDefinitions.ContainsKey(name))
				return itemDefinitions[name];

			throw new ArgumentException("An item definition with name: " + name + " does not exist.");
		}
	}
}
