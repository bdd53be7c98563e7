/*
 * Base for interaction actions; it records the sending Interactable, and ToString yields the
 * concrete type name.
 */
namespace Framework.InteractionSystem
{
	public abstract class Action : Actionlike, Receivable
	{
		Interactable sender;

		protected Action(Interactable sender)
		{
			this.sender = sender;
		}

		public Interactable GetSender()
		{
			return sender;
		}

		public override string ToString()
		{
			return GetType().Name;
		}
	}
}
