/*
 * Holds a quaternion's four components as public floats so the value can be binary-serialized, and
 * rebuilds an identical Quaternion on demand.
 */
using System;
using UnityEngine;

namespace Framework.DataStructures
{
    [System.Serializable]
    public class QuaternionData
    {
        public float x, y, z, w;

        public QuaternionData(Quaternion quaternion)
        {
            x = quaternion.x;

            y = quaternion.y;

            z = quaternion.z;

            w = quaternion.w;
        }

        public Quaternion ToQuaternion()
        {
            return new Quaternion(x, y, z, w);
        }
    }
}
