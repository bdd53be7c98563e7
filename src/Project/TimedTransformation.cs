/*
 * After a timer built from time completes, replaces the object with transformationTarget at its
 * position plus offset and with its rotation. It also spawns the optional effect there unrotated,
 * then destroys itself.
 */
using Framework;
using Framework.InteractionSystem;
using Framework.Utility;
using UnityEngine;

namespace Project
{
    public class TimedTransformation : CoreBehaviour
    {
        public float time = 1f;
        public GameObject transformationTarget;
        public Vector3 offset;
        public GameObject effect;
        private UnityTimer timer;

        protected override void CoreAwake()
        {
            timer = new UnityTimer(time, false);
        }

        protected override void CoreUpdate()
        {
            timer.Advance();
            if (timer.IsComplete())
            {
                Instantiate(transformationTarget, transform.position + offset, transform.rotation);
                if (effect != null)
                {
                    Instantiate(effect, transform.position + offset, Quaternion.identity);
                }
                // Destroy takes effect at the end of the frame and no further update follows, so
                // the replacement is spawned once.
                Destroy(gameObject);
            }
        }
    }
}
