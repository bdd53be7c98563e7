/*
 * Action that carries a sender's three-axis movement input, which receivers read back unchanged
 * through GetInputVector.
 */
using UnityEngine;

namespace Framework.ActorComponents
{
    public class AxisMoveInput : CoreAction
    {
        private Vector3 inputVector;

        public AxisMoveInput(CoreBehaviour sender, Vector3 inputVector) : base(sender)
        {
            this.inputVector = inputVector;
        }

        public Vector3 GetInputVector ()
        {
            return inputVector;
        }
    }
}
