/*
 * Action carrying an item and the holder that a receiving ItemProperties stores; Inventory sends
 * it to dropped objects.
 */
namespace Framework.ItemSystem
{
	public class SetupItemProperties : CoreAction
	{
		Itemlike item;
		CoreBehaviour holder;

		public SetupItemProperties(CoreBehaviour sender, Itemlike item, CoreBehaviour holder) : base(sender)
		{
			this.item = item;
			this.holder = holder;
		}

		public Itemlike GetItem()
		{
			return item;
		}

		public CoreBehaviour GetHolder()
		{
			return holder;
		}
	}
}
