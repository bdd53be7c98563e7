/*
 * Gives the object a random scale once in CoreAwake, replacing whatever scale it had. Without
 * allowAspectRatio, one value in [minScale, maxScale] is applied to all axes; with it, each axis
 * draws its own. allowFlip then negates x on roughly half of the objects.
 */
using Framework;
using UnityEngine;

namespace Project
{
    public class RandomScaler : CoreBehaviour
    {
        public bool allowFlip = true;
        public bool allowAspectRatio = true;
        public float minScale = 0.5f;
        public float maxScale = 1.5f;

        protected override void CoreAwake()
        {
            if (!allowAspectRatio)
            {
                float newScale = Random.Range(minScale, maxScale);
                transform.localScale = Vector3.one * newScale;
            }
            else
            {
                float xScale = Random.Range(minScale, maxScale);
                float yScale = Random.Range(minScale, maxScale);
                float zScale = Random.Range(minScale, maxScale);
                transform.localScale = new Vector3(xScale, yScale, zScale);
            }
            if (allowFlip)
            {
                float flipValue = Random.Range(0f, 1f);
                // Random.Range for floats includes both ends, so values from 0.5 to 1 flip, about
                // one in two.
                if (flipValue >= 0.5f)
                {
                    transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
                }

            }
        }
        protected override void CoreUpdate()
        {
        }
    }
}
