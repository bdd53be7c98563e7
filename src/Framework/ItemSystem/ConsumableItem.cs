/*
 * Item with a stored count; SetCount accepts any int value.
 */
namespace Framework.ItemSystem
{
	public class ConsumableItem : Item
	{
		int count;

		public int GetCount()
		{
			return count;
		}

		public void SetCount(int count)
		{
			this.count = count;
		}
	}
}
