/*
 * Keeps a component's item list. On awake it builds items from the names in editorItemsToAdd
 * through the item definitions service, which throws for an unknown name, and subscribes to
 * PickupItem and DropItem. On start it announces itself with ExposeInventory. Dropping spawns a
 * Resources prefab named after the item at this position, hands it the item via
 * SetupItemProperties, then removes the item.
 */
using System.Collections.Generic;
using System.Linq;

namespace Framework.ItemSystem
{
	public class Inventory : CoreBehaviour
	{
		public string[] editorItemsToAdd;
		List<Itemlike> items;

		public Itemlike GetItem(string name)
		{
			// Returns the first item with that name, or null if there is none.
			return items.FirstOrDefault(i => i.GetName() == name);
		}

		protected override void CoreAwake()
		{
			items = new List<Itemlike>();

			#region Dealing with in editor items

			for (int i = 0; i < editorItemsToAdd.Length; i++)
			{
				items.Add(ItemDefinitionsLocator.Get().GetItemDefinition(editorItemsToAdd[i]).CreateItemInstance(gameObject));
			}

			#endregion

			#region Subscribing to Actions
			this.AddActionHandler<PickupItem>(AddItem);
			this.AddActionHandler<DropItem>(RemoveItem);
			#endregion
		}

		protected override void CoreStart()
		{
			SelfInteract(new ExposeInventory(this));
		}

		void AddItem(PickupItem action)
		{
			items.Add(action.GetItem());
		}

		void RemoveItem(DropItem action)
		{
			if (items.Contains(action.GetItem()))
			{
				var prefab = UnityEngine.Resources.Load(action.GetItem().GetName());
				var droppedItem = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(prefab, this.transform.position, UnityEngine.Quaternion.identity);
				DirectInteract(droppedItem, new SetupItemProperties(this, action.GetItem(), this));
				items.Remove(action.GetItem());
			}
		}
	}
}
