/*
 * Rotates the object about its local up axis by spinSpeed degrees per second.
 */
using Framework;
using UnityEngine;

namespace Project
{
    public class Spinner : CoreBehaviour
    {
        public float spinSpeed;

        protected override void CoreAwake()
        {
        }

        protected override void CoreUpdate()
        {
            transform.Rotate(Vector3.up, spinSpeed * Time.deltaTime);
        }
    }
}
