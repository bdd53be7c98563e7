/*
 * Plays an expanding ring effect. On start it asks the FadeRenderer to fade out over duration, and
 * every frame it grows the scale on all axes by scaleSpeed per second. An optional light dims
 * linearly with the timer.
 */
using Framework;
using Framework.InteractionSystem;
using Framework.Utility;
using UnityEngine;

namespace Project.Effects
{
    [RequireComponent(typeof(FadeRenderer))]
    public class RingBurst : CoreBehaviour
    {
        public Light light;
        public float scaleSpeed = 1f;
        public float duration = 1f;
        private Vector3 startScale;
        private UnityTimer timer;
        private float startIntensity;

        protected override void CoreAwake()
        {
            startScale = transform.localScale;
            timer = new UnityTimer(duration, false);
            if (light != null)
            {
                startIntensity = light.intensity;
            }
        }

        protected override void CoreStart()
        {
            Interact(new FadeRenderer.FadeOutAction(duration));
        }

        protected override void CoreUpdate()
        {
            timer.Advance();
            transform.localScale += Vector3.one * scaleSpeed * Time.deltaTime;
            if (light != null)
            {
                // Intensity is the starting value times the remaining fraction: halfway through,
                // an intensity of 4 becomes 2.
                light.intensity = startIntensity * (1f - (timer.GetCurrent() / timer.GetEnd()));
            }
        }
    }
}
