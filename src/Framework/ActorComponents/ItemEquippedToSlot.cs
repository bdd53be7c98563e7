/*
 * Action a slot sends to its own actor once it has spawned an item object and attached it.
 */
using UnityEngine;

namespace Framework.ActorComponents
{
    public class ItemEquippedToSlot : CoreAction
    {
        public GameObject itemGameObject;

        public ItemEquippedToSlot(CoreBehaviour sender, GameObject itemGameObject) : base(sender)
        {
            this.itemGameObject = itemGameObject;
        }
    }
}
