/*
 * Stores a rigidbody's velocity and angular velocity in serializable vector fields, and writes
 * both back to a given rigidbody. Its position and rotation are not captured.
 */
using System;

namespace Framework.DataStructures
{
    using UnityEngine;

    [System.Serializable]
    public class RigidbodyData
    {
        public Vector3Data velocity;
        
        public Vector3Data angularVelocity;


        public RigidbodyData(Rigidbody rigidbody)
        {
            this.velocity = new Vector3Data(rigidbody.velocity);

            this.angularVelocity = new Vector3Data(rigidbody.angularVelocity);
        }

        public void ToRigidbody(Rigidbody rigidbody)
        {
            rigidbody.velocity = this.velocity.ToVector3();

            rigidbody.angularVelocity = this.angularVelocity.ToVector3();
        } 
    }
}
