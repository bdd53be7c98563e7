/*
 * Records a transform's world position, world rotation and local scale in serializable fields, and
 * restores them to a transform in that order. Scale uses localScale, not the world scale.
 */
using UnityEngine;

namespace Framework.DataStructures
{
    [System.Serializable]
    public class TransformData
    {
        public Vector3Data position;
        public QuaternionData rotation;
        public Vector3Data scale;

        public TransformData(Transform transform)
        {
            this.position = new Vector3Data(transform.position);
            this.rotation = new QuaternionData(transform.rotation);
            this.scale = new Vector3Data(transform.localScale);
        }

        public void ToTransform(Transform transform)
        {
            transform.position = this.position.ToVector3();
            transform.rotation = this.rotation.ToQuaternion();
            transform.localScale = this.scale.ToVector3();
        }
    }
}
