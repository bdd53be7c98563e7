/*
 * Makes an object vanish: on start it requests a FadeRenderer fade-out over fadeTime, then
 * destroys the object once the Visual child's material alpha is 0.01 or less.
 */
using Framework;
using Framework.InteractionSystem;
using Framework.Utility;
using UnityEngine;

namespace Project
{
    [RequireComponent(typeof(FadeRenderer))]
    public class VanishFade : CoreBehaviour
    {
        public GameObject visual;
        public float fadeTime = 5f;
        private Renderer visualRenderer;

        protected override void CoreAwake()
        {
            visual = transform.FindChildRecursively("Visual").gameObject;
            visualRenderer = visual.GetComponent<Renderer>();
        }

        protected override void CoreStart()
        {
            Interact(new FadeRenderer.FadeOutAction(fadeTime));
        }

        protected override void CoreUpdate()
        {
            // Reads the same material the FadeRenderer writes; an object whose alpha already
            // starts at 0.01 or below is destroyed on its first update.
            if (visualRenderer.material.color.a <= 0.01f)
            {
                Destroy(gameObject);
            }
        }
    }
}
