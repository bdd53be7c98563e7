/*
 * Bobs the object along world z around its starting position as a sine wave with amplitude
 * bounceDistance; bounceSpeed sets the rate, so a value of pi gives a two-second period.
 */
using Framework;
using UnityEngine;

namespace Project
{
    public class Float : CoreBehaviour
    {
        public float scaleSpeed;
        public float bounceSpeed;
        public float bounceDistance;
        private Vector3 startPosition;
        private float startScale;

        protected override void CoreAwake()
        {
            startScale = transform.localScale.x;
            startPosition = transform.position;
        }

        protected override void CoreUpdate()
        {
            transform.position = startPosition + Vector3.forward * Mathf.Sin(Time.time * bounceSpeed) * bounceDistance;
        }
    }
}
