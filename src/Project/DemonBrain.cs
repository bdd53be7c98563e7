/*
 * Boss behaviour that spawns spinning child fragments on Awake and then runs a three-stage state
 * machine driven by its Health fraction. Each stage fires bolts on its own interval, first at the
 * fixed earlyTarget and later at the nearest object tagged Good. Stages only move forward, from
 * Early to Mid to Late, and entering a stage replaces the shared bolt timer with that stage's
 * interval.
 */
using UnityEngine;
using Framework;
using Project.Actors;
using Framework.Utility;

namespace Project
{
    public class DemonBrain : CoreBehaviour
    {
        public enum State
        {
            Early,
            Mid,
            Late
        }
        

        public GameObject bolt;

        public State state;

        public GameObject earlyTarget;

        public GameObject fragment;

        public float earlyShootBoltTime = 1;
        public float midShootBoltTime = 2;
        public float lateShootBoltTime = 0.5f;

        UnityTimer shootBoltTimer;

        public float midHealthThreshold = 0.5f;
        public float lateHealthThreshold = 0.2f;

        /// <summary>
        /// Set whenever a stage begins, so that stage's first Update builds its timer before
        /// shooting.
        /// </summary>
        bool enteringState = true;

        Health health;

        public int fragmentCount = 20;

        protected override void CoreAwake()
        {
            shootBoltTimer = new UnityTimer(earlyShootBoltTime, false);
            state = State.Early;
            health = GetComponent<Health>();

            for (int i = 0; i < fragmentCount; i++)
            {
                // Vector2.up converts to the world y axis, so each fragment gets a random heading
                // around the vertical; the fragment prefab needs a Spinner component.
                GameObject clone = Instantiate(fragment, transform.position, Quaternion.AngleAxis(Random.Range(0f, 360f), Vector2.up));

                Spinner spinner = clone.GetComponent<Spinner>();

                spinner.spinSpeed = Random.Range(100f, 300f);

                float random = Random.Range(0f, 1f);

                // About half the fragments spin the other way, so speeds fall between -300 and
                // -100 or between 100 and 300.
                if (random > 0.5f)
                {
                    spinner.spinSpeed = -spinner.spinSpeed;
                }
                
                clone.transform.SetParent(transform);
            }
        }

        protected override void CoreUpdate()
        {
            switch (state)
            {
                case State.Early:
                    if (enteringState)
                    {
                        shootBoltTimer = new UnityTimer(earlyShootBoltTime, false);
                        enteringState = false;
                    }

                    Shoot(earlyTarget);

                    // maxHealth is a Stat read as a float; for example, health 4 of max 10 gives
                    // 0.4, which is below 0.5, so Mid is handled from the next frame on.
                    if (health.health / health.maxHealth < midHealthThreshold)
                    {
                        state = State.Mid;
                        enteringState = true;
                    }
                    break;
                case State.Mid:
                    if (enteringState)
                    {
                        shootBoltTimer = new UnityTimer(midShootBoltTime, false);
                        enteringState = false;
                    }

                    Shoot(GetNearestGood());

                    // Only one stage step happens per frame, so a drop from full health to 0.1
                    // goes from Early to Mid, then from Mid to Late on the next frame.
                    if (health.health / health.maxHealth < lateHealthThreshold)
                    {
                        state = State.Late;
                        enteringState = true;
                    }
                    break;
                case State.Late:
                    if (enteringState)
                    {
                        shootBoltTimer = new UnityTimer(lateShootBoltTime, false);
                        enteringState = false;
                    }

                    Shoot(GetNearestGood());
                    break;
            }
        }

        void Shoot(GameObject target)
        {
            // With no target the timer does not advance, so the countdown pauses rather than
            // resets.
            if (target != null)
            {
                shootBoltTimer.Advance();

                if (shootBoltTimer.IsComplete())
                {
                    // The bolt spawns 0.1 units below this object, is told not to follow, and has
                    // the target stored on its BoltLogic.
                    BoltLogic clone = Instantiate(bolt, transform.position - Vector3.up * 0.1f, new Quaternion()).GetComponent<BoltLogic>();
                    clone.follow = false;
                    clone.target = target;
                    shootBoltTimer.Reset();
                }
            }
        }

        GameObject GetNearestGood()
        {
            // Scans every Good-tagged object on each call and returns null when there are none,
            // which Shoot treats as no shot.
            GameObject[] goods = GameObject.FindGameObjectsWithTag("Good");
            GameObject thatGood = null;
            float thatGoodDistance = float.MaxValue;

            foreach (GameObject good in goods)
            {
                float thoseDistances = Vector3.Distance(transform.position, good.transform.position);
                if (thoseDistances < thatGoodDistance)
                {
                    thatGoodDistance = thoseDistances;
                    thatGood = good;
                }
            }

            return thatGood;
        }
    }
}
