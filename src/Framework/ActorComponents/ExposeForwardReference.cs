/*
 * Action carrying a transform that serves as a forward reference; the camera boom sends its own
 * transform in it.
 */
using Framework.Debugging;
using UnityEngine;

namespace Framework.ActorComponents
{
    public class ExposeForwardReference : CoreAction
    {
        private Transform forwardReference;

        public ExposeForwardReference(CoreBehaviour sender, Transform forwardReference) : base(sender)
        {
            this.forwardReference = forwardReference;
        }

        public Transform GetReference ()
        {
            return forwardReference;
        }
    }
}
