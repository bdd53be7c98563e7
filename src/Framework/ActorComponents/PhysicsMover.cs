/*
 * Moves a rigidbody by force toward a target velocity measured against whatever it stands on.
 * Collision callbacks decide whether a contact lies below the body, set the ground flag, estimate
 * the ground's velocity from how far its transform moved since the last contact, and keep a short
 * trail of standing positions. ChangeVelocity adds that ground velocity to every target, so
 * MoveToward and Stop follow moving platforms. It can also push the ground's rigidbody the
 * opposite way.
 */
using System.Collections.Generic;
using UnityEngine;
using Framework.Debugging;
using Framework.Utility;

namespace Framework.ActorComponents
{
    [AddComponentMenu("Scripts/Framework/Actor Components/Base/Physics Mover")]
    [RequireComponent(typeof(Rigidbody))]
    public class PhysicsMover : CoreBehaviour
    {
        protected bool onGround;

        protected Vector3 groundVelocity;

        /// <summary>
        /// Nullable, so that the first contact with new ground has no earlier position to measure
        /// from.
        /// </summary>
        private Vector3? lastGroundTransformPosition;

        private float lastGroundTime;

        private GameObject lastGroundGameObject;

        private List<Vector3> groundPositions = new List<Vector3>();

        public float groundScanDistance = 0.4f;

        public int groundMemoryCount = 5;

        public bool oppositeGroundForce = true;

        public Vector3 GetGroundRelativeVelocity ()
        {
            return GetComponent<Rigidbody>().velocity - groundVelocity;
        }
        
        protected void OnCollisionStay(Collision collision)
        {
            if (collision.contacts.Length == 0)
                return;

            // Compares heights along the actor's up axis. With the origin at height 1 and
            // groundScanDistance 0.4 the limit is 0.6, so a first contact at 0.5 counts as ground
            // and one at 0.7 does not.
            float positionDotUp = Vector3.Dot(transform.position - (transform.up * groundScanDistance), transform.up);
            float contactPointDotUp = Vector3.Dot(collision.contacts[0].point, transform.up);
            if (positionDotUp >= contactPointDotUp)
            {
                onGround = true;

                CalculateGroundVelocity(collision);
                UpdateGroundPositions();
            }
        }

        private void CalculateGroundVelocity(Collision collision)
        {
            // A ground velocity is derived only when the same object was touched last time;
            // otherwise it is zero. A platform that moved 0.1 in 0.02 seconds gives 5 units per
            // second.
            if (lastGroundTransformPosition != null && lastGroundGameObject == collision.gameObject)
            {
                groundVelocity = (collision.transform.position - lastGroundTransformPosition.Value) / (Time.time - lastGroundTime);
            }
            else
            {
                groundVelocity = Vector3.zero;
            }
            lastGroundTransformPosition = collision.transform.position;
            lastGroundGameObject = collision.gameObject;
            lastGroundTime = Time.time;
        }

        private void UpdateGroundPositions ()
        {
            // Skips positions within 0.5 of the last recorded one, and drops the oldest once more
            // than groundMemoryCount are stored.
            if (groundPositions.Count > 0 && Vector3.Distance(groundPositions[groundPositions.Count - 1], transform.position) <= 0.5f)
            {
                return;
            }
            groundPositions.Add(transform.position);
            if (groundPositions.Count > groundMemoryCount)
            {
                groundPositions.RemoveAt(0);
            }
        }
        
        protected void OnCollisionExit(Collision collision)
        {
            // Leaving any collider clears the ground state; OnCollisionStay sets it again on the
            // next contact below.
            onGround = false;
            lastGroundTransformPosition = null;
            groundVelocity = Vector3.zero;
        }

        public void MoveToward (Vector3 position, float speed, float force)
        {
            MoveToward(position, speed, force, Vector3.one);
        }

        public void MoveToward(Vector3 position, float speed, float force, Vector3 axisMask)
        {
            Draw.Axis(position, Color.red);
            Vector3 vector = (position - transform.position).normalized;
            ChangeVelocity(vector * speed, force, axisMask);
        }

        public void LeapToward (Vector3 position, float force)
        {
            // A single push along the normalized direction, scaled by force, with no ground
            // velocity added.
            GetComponent<Rigidbody>().AddForce((position - transform.position).normalized * force);
        }

        public void Stop (float force)
        {
            if (GetGroundRelativeVelocity().magnitude > 0)
            {
                ChangeVelocity(Vector3.zero, force);
            }
        }

        public void Stop(float force, Vector3 axisMask)
        {
            if (GetGroundRelativeVelocity().magnitude > 0)
            {
                ChangeVelocity(Vector3.zero, force, axisMask);
            }
        }

        public void ChangeVelocity (Vector3 targetVelocity, float force)
        {
            ChangeVelocity(targetVelocity, force, Vector3.one);
        }

        public void ChangeVelocity (Vector3 targetVelocity, float force, Vector3 axisMask)
        {
            // The push is proportional to the gap, for example target (2,0,0) plus ground (1,0,0)
            // minus current (1,0,0) gives (2,0,0) times force.
            Vector3 changeVelocity = targetVelocity + groundVelocity - GetComponent<Rigidbody>().velocity;
            Vector3 relativeChangeVelocity = changeVelocity.ProjectRelative(transform, axisMask);
            GetComponent<Rigidbody>().AddForce(relativeChangeVelocity * force);
            // The equal and opposite push applies only while grounded on an object that has a
            // rigidbody.
            if (oppositeGroundForce && onGround && lastGroundGameObject != null)
            {
                if (lastGroundGameObject.GetComponent<Rigidbody>() != null)
                {
                    lastGroundGameObject.GetComponent<Rigidbody>().AddForce(-relativeChangeVelocity * force);
                }
            }
        }
        
        public void TurnToward(Vector3 position, float turnSpeed, Vector3 axisMask)
        {
            Vector3 vector = position - transform.position;
            Vector3 projectedVector = vector.ProjectRelative(transform, axisMask);
            Draw.Line(transform.position, transform.position + projectedVector, Color.red);
            // Ignores targets closer than 0.5 after masking, which keeps LookRotation away from
            // near-zero vectors.
            if (Vector3.Distance(projectedVector, Vector3.zero) > 0.5f)
            {
                Vector3 eulerAngles = Quaternion.LookRotation(projectedVector, transform.up).eulerAngles;
                // The Slerp fraction is turnSpeed times frame time, so a higher turnSpeed closes
                // the angle faster.
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(eulerAngles), turnSpeed * Time.deltaTime);
            }
        }

        protected void Log(string message)
        {
            Debug.Log(message);
        }
    }
}
