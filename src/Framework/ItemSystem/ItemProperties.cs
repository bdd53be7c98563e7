/*
 * Attaches an item and its holder to a scene object. On awake, ItemProperties registers a
 * SetupItemProperties handler that stores both and copies the item's name into itemEditorDetails.
 * On start it announces itself through ExposeItemProperties, whose receiver casts the sender back
 * to ItemProperties.
 */
using UnityEngine;
using Framework.InteractionSystem;

namespace Framework.ItemSystem
{
	public class ExposeItemProperties : CoreAction
	{
		public ExposeItemProperties(CoreBehaviour sender) : base(sender)
		{
		}

		public ItemProperties GetItemProperties()
		{
			return (ItemProperties)GetSender();
		}
	}

	public class ItemProperties : CoreBehaviour
	{
		public string itemEditorDetails;

		Itemlike item;
		CoreBehaviour holder;

		public Itemlike GetItem()
		{
			return item;
		}

		public CoreBehaviour GetHolder()
		{
			return holder;
		}

		protected override void CoreAwake()
		{
			this.AddActionHandler<SetupItemProperties>(SetProperties);
		}

		protected override void CoreStart()
		{
			SelfInteract(new ExposeItemProperties(this));
		}

		void SetProperties(SetupItemProperties action)
		{
			item = action.GetItem();
			itemEditorDetails = item.GetName();
			holder = action.GetHolder();
		}
	}
}
