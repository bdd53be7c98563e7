/*
 * Actions carrying one item from a sender. PickupItem and DropItem add no data, but as separate
 * types they let handlers such as Inventory's tell them apart.
 */
namespace Framework.ItemSystem
{
	public class ItemTransfer : CoreAction
	{
		Itemlike item;

		public ItemTransfer(CoreBehaviour sender, Itemlike item) : base(sender)
		{
			this.item = item;
		}

		public Itemlike GetItem()
		{
			return item;
		}
	}

	public class PickupItem : ItemTransfer
	{
		public PickupItem(CoreBehaviour sender, Itemlike item) : base(sender, item)
		{
		}
	}

	public class DropItem : ItemTransfer
	{
		public DropItem(CoreBehaviour sender, Itemlike item) : base(sender, item)
		{
		}
	}
}
