/*
 * Copies a Vector3's three components into plain floats for binary serialization, and builds the
 * same Vector3 back from them.
 */
using System;
using UnityEngine;

namespace Framework.DataStructures
{
    [System.Serializable]
    public class Vector3Data
    {
        public float x, y, z;

        public Vector3Data(Vector3 vector3)
        {
            this.x = vector3.x;

            this.y = vector3.y;

            this.z = vector3.z;
        }
        public Vector3 ToVector3()
        {
            return new Vector3(x, y, z);
        }
    }
}
