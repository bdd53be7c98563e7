/*
 * Pins the object's y to depth on every physics step, undoing any vertical drift; with fromStart
 * set, depth is taken from the starting y instead of the inspector value.
 */
using Framework;
using UnityEngine;

namespace Project
{
    public class MaintainDepth : CoreBehaviour
    {
        /// <summary>
        /// Named heights for layering actors; SeedDepth equals the height at which the player
        /// spawns fire seeds.
        /// </summary>
        public const float PlayerDepth = 0f;
        public const float GuardianDepth = 0.1f;
        public const float SeedDepth = -0.1f;

        public float depth;
        public bool fromStart;

        protected override void CoreAwake()
        {
            if (fromStart)
            {
                depth = transform.position.y;
            }
        }

        protected override void CoreUpdate()
        {
        }

        protected void FixedUpdate()
        {
            transform.position = new Vector3(transform.position.x, depth, transform.position.z);
        }
    }
}
