/*
 * Snapshots a transform's world position and rotation plus its local scale into serializable
 * fields, and writes them back in the same order. Scale is local while position and rotation are
 * world values.
 */
using UnityEngine;

namespace Framework.DataHandling
{
    [System.Serializable]
    public class TransformData
    {
        public Vector3Data position;
        public QuaternionData rotation;
        public Vector3Data scale;

        public TransformData(Transform transform)
        {
            position = new Vector3Data(transform.position);
            rotation = new QuaternionData(transform.rotation);
            scale = new Vector3Data(transform.localScale);
        }

        public void ToTransform(Transform transform)
        {
            transform.position = position.ToVector3();
            transform.rotation = rotation.ToQuaternion();
            transform.localScale = scale.ToVector3();
        }
    }
}
