/*
 * Action whose GetInventory casts the sender to Inventory, so the sender must be an Inventory.
 */
namespace Framework.ItemSystem
{
	public class ExposeInventory : CoreAction
	{
		public ExposeInventory(CoreBehaviour sender) : base(sender)
		{
			
		}
		
		public Inventory GetInventory()
		{
			return (Inventory)GetSender();
		}
	}
}
