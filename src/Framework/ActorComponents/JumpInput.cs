/*
 * Key action for the jump button, carrying its key state.
 */
using UnityEngine;

namespace Framework.ActorComponents
{
    public class JumpInput : KeyAction
    {
        public JumpInput(CoreBehaviour sender, KeyState keyState) : base(sender, keyState) {}
    }
}
