/*
 * Destroys its GameObject once a timer built from destroyTime completes.
 */
using Framework;
using Framework.Utility;
using UnityEngine;


namespace Project.Effects
{
    public class DestroyTimer : CoreBehaviour
    {
        public float destroyTime = 1f;
        private UnityTimer destroyTimer;

        protected override void CoreAwake()
        {
            // destroyTime is read only here, so changing it after CoreAwake has no effect.
            destroyTimer = new UnityTimer(destroyTime, false);
        }

        protected override void CoreStart()
        {
        }

        protected override void CoreUpdate()
        {
            destroyTimer.Advance();
            if (destroyTimer.IsComplete())
            {
                Destroy(gameObject);
            }
        }
    }
}
