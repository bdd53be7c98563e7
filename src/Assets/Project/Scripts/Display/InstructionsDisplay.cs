/*
 * Once any key is held, passes a FadeImage.FadeOutAction with fadeTime to Interact, the action
 * type FadeImage registers a handler for; the fading flag stops it being sent again on later
 * frames.
 */
using UnityEngine;
using Framework;
using UnityEngine.UI;
using Framework.InteractionSystem;

namespace Assets.Project.Scripts.Display
{
    [RequireComponent(typeof(FadeImage))]
    class InstructionsDisplay : CoreBehaviour
    {
        public float fadeTime = 3f;
        private bool fading;

        protected override void CoreAwake()
        {
        }

        protected override void CoreUpdate()
        {
            if (Input.anyKey && !fading)
            {
                Interact(new FadeImage.FadeOutAction(fadeTime));
                fading = true;
            }
        }
    }
}
