/*
 * Once, at Start, hurts every collider within range whose object is on a different layer, with
 * zero force; an object with several colliders in range receives one action per collider.
 */
using UnityEngine;
using Framework;

namespace Project
{
    public class ExplosionDamage : CoreBehaviour
    {
        public float damageStrength;
        public float range;

        protected override void CoreStart()
        {
            Collider[] hits = Physics.OverlapSphere(transform.position, range);

            for (int i = 0; i < hits.Length; i++)
            {
                if (hits[i].gameObject.layer != gameObject.layer)
                {
                    hits[i].gameObject.Interact(new Health.HurtAction(damageStrength, Vector3.zero));
                }
            }
        }
    }
}
