/*
 * Concrete item built from a definition: name, type and description are copied at construction or
 * by SetDefinition, alongside an owner GameObject. EnterInventory and LeaveInventory are empty
 * virtual hooks for subclasses. CreateItemInstance always throws, so new items come from
 * definitions, not from other items.
 */
using System;
using UnityEngine;

namespace Framework.ItemSystem
{
	public class Item : ItemDefinitionlike, Itemlike
	{
		string name;
		ItemType.Id type;
		string description;

		GameObject owner;

		/// <summary>
		/// Leaves every field at its default until SetDefinition and SetOwner are called.
		/// </summary>
		public Item()
		{

		}

		public Item(ItemDefinitionlike definition, GameObject owner)
		{
			this.name = definition.GetName();
			this.type = definition.GetItemType();
			this.description = definition.GetDescription();
			this.owner = owner;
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

		public void SetDefinition(ItemDefinitionlike definition)
		{
			this.name = definition.GetName();
			this.type = definition.GetItemType();
			this.description = definition.GetDescription();
		}

		public GameObject GetOwner()
		{
			return owner;
		}

		public void SetOwner(GameObject owner)
		{
			this.owner = owner;
		}

		public virtual void LeaveInventory()
		{

		}

		public virtual void EnterInventory()
		{

		}

		public Itemlike CreateItemInstance(GameObject owner)
		{
			throw new MethodAccessException("Attempt to call CreateItemInstance from a concrete item type not permitted");
		}
	}
}
