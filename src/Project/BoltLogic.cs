/*
 * Steers a projectile toward target with a PhysicsMover. It removes the projectile once its
 * existence timer of 5 completes, or on its first collision that counts. The first FixedUpdate
 * always steers; later ones steer only when follow is set. Hitting anything on a different layer
 * sends a HurtAction of damageStrength, detaches the Particles child so it outlives the bolt
 * briefly, and destroys the bolt.
 */
using Framework;
using Framework.ActorComponents;
using Framework.Utility;
using Framework.InteractionSystem;
using UnityEngine;
using Testing.ItemSystem;
using Framework.ItemSystem;
using Project.Effects;

namespace Project
{
    [RequireComponent(typeof(PhysicsMover))]
    public class BoltLogic : CoreBehaviour
    {
        public float speed = 10f;
        public float force = 10f;
        public bool follow;
        public float damageStrength = 0.2f;
        public GameObject target;
        private PhysicsMover mover;
        private UnityTimer existanceTimer = new UnityTimer(5f, false);
        private bool first = true;

        protected override void CoreAwake()
        {
            mover = GetComponent<PhysicsMover>();
        }

        protected override void CoreUpdate()
        {
            // Update existance
            existanceTimer.Advance();
            if (existanceTimer.IsComplete())
            {
                Destroy(gameObject);
            }
        }

        protected void FixedUpdate()
        {
            if (follow || first)
            {
                MoveToward();
                first = false;
            }
        }

        protected void OnCollisionEnter(Collision collision)
        {
            // Objects on the bolt's own layer are ignored, and the bolt keeps flying.
            if (collision.collider.gameObject.layer != gameObject.layer)
            {
                collision.collider.gameObject.Interact(new Health.HurtAction(damageStrength, Vector3.zero));
                Transform particles = transform.FindChildRecursively("Particles");
                if (particles != null)
                {
                    // The added DestroyTimer keeps its default destroyTime of 1; unparenting keeps
                    // the particles from being destroyed along with the bolt.
                    particles.gameObject.AddComponent<DestroyTimer>();
                    particles.SetParent(null);
                }
                Destroy(gameObject);
            }
        }

        private void MoveToward()
        {
            if (target != null)
            {
                mover.MoveToward(target.transform.position, speed, force);
                mover.TurnToward(target.transform.position, 50f, new Vector3(1f, 0f, 1f));
            }
        }
    }
}
