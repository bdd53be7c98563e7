/*
 * Holds an item's name, type and description. CreateItemInstance hands itself to the type's
 * factory, so the ItemType.Id chosen decides which item class is built.
 */
using UnityEngine;

namespace Framework.ItemSystem
{
	public class ItemDefinition : ItemDefinitionlike
	{
		string name;
		ItemType.Id type;
		string description;

		public ItemDefinition()
		{

		}

		public ItemDefinition(string name, ItemType.Id type, string description)
		{
			this.name = name;
			this.type = type;
			this.description = description;
		}

		public string GetName()
		{
			return name;
		}

		public ItemType.Id GetItemType()
		{
			return type;
		}

		public string GetDescription()
		{
			return description;
		}

		public Itemlike CreateItemInstance(GameObject owner)
		{
			return type.CreateItem(this, owner);
		}
	}
}
