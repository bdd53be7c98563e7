/*
 * Reads player input every update and turns it into actions sent to the same actor: a movement
 * vector every frame, a jump when the button goes down, a request to equip the inventory item
 * named "Gun" on E, and an unequip on Q. The inventory arrives later through an ExposeInventory
 * action. The last input vector is written to save data and read back under one shared key.
 */
using UnityEngine;
using Framework.ItemSystem;
using Framework.GuardianSaveSystem;

namespace Framework.ActorComponents
{
    [AddComponentMenu("Scripts/Framework/Actor Components/Example Player Input")]
    public class ExamplePlayerInput : CoreBehaviour, Savable
    {
        private Inventory inventory;

        private Vector3 inputVector;

        protected override void CoreAwake()
        {
            AddActionHandler<ExposeInventory>(SetInventory);
        }

        protected override void CoreUpdate()
        {
            CheckMovementKeys();
        }

        private void CheckMovementKeys ()
        {
            // Sent every frame, even when all axes are zero, so receivers always see the current
            // input.
            inputVector = new Vector3(Input.GetAxis("Move X"), Input.GetAxis("Move Y"), Input.GetAxis("Move Z"));
            SelfInteract(new AxisMoveInput(this, inputVector));

            if (Input.GetButtonDown("Jump"))
            {
                SelfInteract(new JumpInput(this, KeyState.Pressed));
            }

            if (Input.GetKeyDown(KeyCode.E))
            {
                SelfInteract(new EquipItemInput(this, inventory.GetItem("Gun")));
            }

            if (Input.GetKeyDown(KeyCode.Q))
            {
                SelfInteract(new UnequipItemInput(this));
            }
        }

        private void SetInventory (ExposeInventory action)
        {
            inventory = action.GetInventory();
        }

        public ObjectDataMap Save(ObjectDataMap data)
        {
            data.Add("InputVector", new Framework.DataStructures.Vector3Data(inputVector));

            return data;
        }

        public void Load(ObjectDataMap data)
        {
            // The key must match the one Save writes, or Get will not find the stored vector.
            inputVector = data.Get<Framework.DataStructures.Vector3Data>("InputVector").ToVector3();
        }
    }
}
