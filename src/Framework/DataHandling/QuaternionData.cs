/*
 * Stores a quaternion's x, y, z and w as plain floats so it can be binary-serialized, and rebuilds
 * the same Quaternion from them.
 */
using UnityEngine;

namespace Framework.DataHandling
{
    [System.Serializable]
    public class QuaternionData
    {
        public float x, y, z, w;


        public QuaternionData(Quaternion quaternion)
        {
            this.x = quaternion.x;

            this.y = quaternion.y;

            this.z = quaternion.z;

            this.w = quaternion.w;
        }


        public Quaternion ToQuaternion()
        {
            return new Quaternion(x, y, z, w);
        }
    }
}
