/*
 * Exercises the item system: an inventory filled from named definitions, dropping an item and
 * picking it back up, refusing unknown names, and the E and Q keys equipping, replacing and
 * unequipping on an ItemSlot. The checks follow one item instance between the inventory, the
 * dropped object and the slot.
 */
using System;
using Framework.ActorComponents;
using Framework.ItemSystem;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ItemTests : Engine
	{
		[Fact]
		public void InventoryFillsFromDefinitionsDropsAndPicksUp()
		{
			Services();
			GameObject owner = Host.Build("Owner");
			Inventory inventory = owner.AddComponent<Inventory>();
			inventory.editorItemsToAdd = new[] { "Gun" };
			Host.Load(owner);
			Itemlike gun = inventory.GetItem("Gun");
			Assert.IsType<Item>(gun);
			Assert.Same(owner, gun.GetOwner());

			inventory.SelfInteract(new DropItem(inventory, gun));
			Assert.Null(inventory.GetItem("Gun"));
			// The dropped object is found by Unity's clone name, and its ItemProperties points
			// back at both the item and the inventory that dropped it.
			ItemProperties dropped = GameObject.Find("Gun(Clone)").GetComponent<ItemProperties>();
			Assert.Same(gun, dropped.GetItem());
			Assert.Same(inventory, dropped.GetHolder());

			inventory.SelfInteract(new PickupItem(inventory, gun));
			Assert.Same(gun, inventory.GetItem("Gun"));
		}

		[Fact]
		public void UnknownItemNameIsRefused()
		{
			Services();
			Assert.Throws<ArgumentException>(() => ItemDefinitionsLocator.Get().GetItemDefinition("Sword"));
			Assert.Throws<ArgumentException>(() => new NullItemDefinitions().GetItemDefinition("Gun"));
			GameObject owner = Host.Build("Owner");
			owner.AddComponent<Inventory>().editorItemsToAdd = new[] { "Sword" };
			// An inventory that lists an unknown name is checked through the log, where the
			// ArgumentException's name must appear.
			Assert.Contains("ArgumentException", Logged(() => Host.Load(owner)));
		}

		[Fact]
		public void KeysEquipReplaceAndUnequipTheGun()
		{
			GameObject player = ExamplePlayer();
			ItemSlot slot = player.GetComponent<ItemSlot>();
			Run(1);

			Tap(down => Host.Key(KeyCode.E, down));
			GameObject first = slot.itemGameObject;
			Assert.Same(slot.bone, first.transform.parent);
			ItemProperties properties = first.GetComponent<ItemProperties>();
			Assert.Equal("Gun", properties.GetItem().GetName());
			Assert.Same(slot, properties.GetHolder());

			Tap(down => Host.Key(KeyCode.E, down));
			// Comparing with null works because Unity's == treats a destroyed object as null; the
			// second E destroyed the first gun and put a new one in the slot.
			Assert.True(first == null);
			Assert.False(slot.itemGameObject == null);

			Tap(down => Host.Key(KeyCode.Q, down));
			Assert.True(slot.itemGameObject == null);
			Assert.Equal("Empty", slot.GetState()[0].GetName());
		}
	}
}
