/*
 * Keeps at most one spawned item object for an actor, driven by a state machine. Its Main state
 * holds Empty, Forced Empty and Holding, and Holding contains Idle and Using Item. An equip input
 * stores the requested item, then fires Unequip and then Equip. Entering Holding loads a prefab
 * named after the item from Resources, attaches it to the bone, passes it the item's properties
 * and announces it to the actor. Entering Empty destroys the current object.
 */
using UnityEngine;
using Framework.ItemSystem;
using Framework.Debugging;
using Framework.PlasmaStateSystem;

namespace Framework.ActorComponents
{
    [AddComponentMenu("Scripts/Framework/Actor Components/Item Slot")]
    public class ItemSlot : CoreBehaviour
    {
        public Transform bone;
        public GameObject itemGameObject;

        private Itemlike itemToEquip;

        private State main, empty, forcedEmpty, holding, idle, usingItem;

        protected override void CoreAwake()
        {
            // Without an assigned bone, items attach to the slot's own transform.
            if (bone == null)
            {
                bone = transform;
            }
            AddActionHandler<EquipItemInput>(EquipItem);
            AddActionHandler<UnequipItemInput>(UnequipItem);
            main = new State("Main");
            empty = new State ("Empty", main, EnterEmpty);
            forcedEmpty = new State("Forced Empty", main);
            holding = new State("Holding", main, EnterHolding, UpdateHolding);
            idle = new State("Idle", holding);
            usingItem = new State("Using Item", holding);
            holding.SetInitialStates(idle);
            main.SetInitialStates(empty);
            empty.SetTransition<Equip>(holding);
            holding.SetTransition<Unequip>(empty);
            // ForceEmpty is set on Main, so it applies from any substate, and only
            // ReleaseForceEmpty leads back to Empty.
            main.SetTransition<ForceEmpty>(forcedEmpty);

            forcedEmpty.SetTransition<ReleaseForceEmpty>(empty);
            idle.SetTransition<Use>(usingItem);
            usingItem.SetTransition<EndUse>(idle);
            stateMachine = new StateMachine();
            ((Statable)stateMachine).SetInitialState(main);
        }

        private void EquipItem (EquipItemInput action)
        {
            itemToEquip = action.GetItem();
            // Unequip is fired first so that a held object is destroyed through EnterEmpty before
            // Equip spawns the new one; only Holding defines an Unequip transition.
            stateMachine.Ignite(new Unequip());
            stateMachine.Ignite(new Equip());
        }

        private void UnequipItem (UnequipItemInput action)
        {
            stateMachine.Ignite(new Unequip());
        }

        private void EnterHolding ()
        {
            itemGameObject = (GameObject)Instantiate(Resources.Load(itemToEquip.GetName()), transform.position, new Quaternion());
            itemGameObject.transform.parent = bone;
            itemGameObject.transform.position = bone.position;
            itemGameObject.transform.rotation = bone.rotation;
            DirectInteract(itemGameObject, new SetupItemProperties(this, itemToEquip, this));
            // Cleared once it has been used; EquipItem sets it again just before firing Equip.
            itemToEquip = null;
            SelfInteract(new ItemEquippedToSlot(this, itemGameObject));
        }

        private void EnterEmpty ()
        {
            Destroy(itemGameObject);
        }

        private void UpdateHolding ()
        {
        }
    }
}
