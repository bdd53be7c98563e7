/*
 * Hit-point component in which hurt actions lower health at most once per damageTime window. When
 * health reaches zero, the object announces its death, leaves an optional corpse and destroys
 * itself.
 */
using UnityEngine;
using Framework;
using Framework.Utility;

namespace Project
{
    public class Health : CoreBehaviour
    {
        public class HurtAction : CoreAction
        {
            public float damage;
            public Vector3 force;

            public HurtAction(float damage, Vector3 force)
            {
                this.damage = damage;
                this.force = force;
            }
        }

        public class DieAction : CoreAction
        {
            public DieAction()
            {

            }
        }

        public Framework.StatSystem.Stat maxHealth = new Framework.StatSystem.Stat(1);
        public GameObject corpse;
        public float health = 1;
        public Rigidbody rigidbody;
        public float damageTime = 1;
        UnityTimer damageTimer;

        protected override void CoreAwake()
        {
            AddActionHandler<HurtAction>(Hurt);

            // Starting complete lets the first hit land immediately.
            damageTimer = new UnityTimer(damageTime, true);
            health = maxHealth;
        }

        protected override void CoreUpdate()
        {
            // Checked before clamping, so a hit that takes health below zero still triggers death;
            // Destroy takes effect at the end of the frame.
            if (health <= 0)
            {
                Interact(new DieAction());

                if (corpse != null)
                {
                    GameObject effect = Instantiate(corpse, transform.position, transform.rotation);
                    // The corpse copies this object's scale, including any flipped sign.
                    effect.transform.localScale = transform.localScale;
                }

                Destroy(gameObject);
            }
            health = Mathf.Clamp(health, 0, maxHealth);

            if (!damageTimer.IsComplete())
            {
                damageTimer.Advance();
            }
        }

        void Hurt(HurtAction action)
        {
            // Hits that arrive while the timer runs are dropped, not queued; for example, with
            // damageTime 1, a second hit 0.5 seconds after the first does nothing.
            if (damageTimer.IsComplete())
            {
                health -= action.damage;

                if (rigidbody != null)
                {
                    rigidbody.AddForce(action.force);
                }

                damageTimer.Reset();
            }
        }
    }
}
