/*
 * Base action for key events that carries a key state. ToString names the runtime subclass, for
 * example "JumpInput [KeyState: Pressed]".
 */
using UnityEngine;

namespace Framework.ActorComponents
{
    public class KeyAction : CoreAction
    {
        private KeyState keyState;

        public KeyAction(CoreBehaviour sender, KeyState keyState) : base(sender)
        {
            this.keyState = keyState;
        }

        public KeyState GetKeyState ()
        {
            return keyState;
        }

        public override string ToString()
        {
            return base.GetType().Name + " [KeyState: " + keyState + "]";
        }
    }
}
