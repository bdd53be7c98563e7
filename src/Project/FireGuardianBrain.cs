/*
 * Ally that hunts the nearest Evil-tagged object. Each frame it picks the target again, and each
 * physics step it sends move and turn actions to its own components, or a stop action when nothing
 * is found. It takes 1 damage when it touches an Evil object, and when destroyed it leaves its
 * particle child behind to finish.
 */
using Framework;
using Project.Actors;
using UnityEngine;

namespace Project
{
    public class FireGuardianBrain : CoreBehaviour
    {
        public GameObject target;

        Rigidbody rigidbody;
        Vector3 startScale;

        protected override void CoreStart()
        {
            rigidbody = GetComponent<Rigidbody>();
            // The starting x scale is kept so facing can be flipped by sign without compounding.
            startScale = transform.localScale;
        }

        protected override void CoreUpdate()
        {
            GameObject[] evils = GameObject.FindGameObjectsWithTag("Evil");
            GameObject thatEvil = null;
            float thatEvilDistance = float.MaxValue;

            foreach (GameObject evil in evils)
            {
                float thoseDistances = Vector3.Distance(transform.position, evil.transform.position);
                if (thoseDistances < thatEvilDistance)
                {
                    thatEvilDistance = thoseDistances;
                    thatEvil = evil;
                }
            }

            target = thatEvil;
        }

        protected void FixedUpdate()
        {
            if (target != null)
            {
                Interact(new AbstractLegs.MoveAction(target.transform.position));
                Interact(new AbstractLegs.TurnAction(target.transform.position));

                Vector3 velocity = rigidbody.velocity;

                // Faces by the sign of the x velocity; a velocity of exactly zero counts as
                // leftward and gives the negative scale.
                if (velocity.x > 0)
                {
                    transform.localScale = new Vector3(startScale.x, transform.localScale.y, transform.localScale.z);
                }
                else
                {
                    transform.localScale = new Vector3(-startScale.x, transform.localScale.y, transform.localScale.z);
                }
            }
            else
            {
                Interact(new AbstractLegs.StopAction());
            }
        }

        protected void OnCollisionEnter(Collision collision)
        {
            if (collision.collider.gameObject.tag == "Evil")
            {
                Interact(new Health.HurtAction(1, Vector3.zero));
            }
        }

        protected void OnDestroy()
        {
            Transform particles = transform.FindChildRecursively("Particles");
            ParticleSystem particler = particles.GetComponent<ParticleSystem>();
            // Turning looping off and unparenting lets the emitted particles outlive this object
            // instead of being destroyed with it.
            particler.loop = false;
            particles.SetParent(null);
        }
    }
}
