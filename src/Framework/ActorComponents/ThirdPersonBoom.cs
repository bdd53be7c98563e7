/*
 * Orbits a camera around a target. Each frame the boom snaps to the target's position, aligns its
 * up axis with the target's up and spins by horizontal mouse movement. The camera sits behind at
 * distance, tilted by tilt degrees, and looks at a point cameraFocusDistance ahead. With
 * keepInView on, a ray from just above the target toward the camera eases distance toward the
 * first hit, and otherwise back to defaultDistance.
 */
using UnityEngine;

namespace Framework.ActorComponents
{

    [AddComponentMenu("Scripts/Framework/Actor Components/Cameras/Third Person Boom")]
    public class ThirdPersonBoom : CoreBehaviour
    {
        public Transform target;

        public Camera camera;

        public float rotateSpeed = 100f;

        public float defaultDistance = 14f;

        public float viewCorrectionSpeed = 5f;

        public float tilt = 45;

        public float cameraFocusDistance = 10;

        public bool keepInView = true;

        private float distance = 14f;

        protected override void CoreAwake()
        {
            Debug.LogWarning("Boom must be before entity component in script execution order. Replace this message with a checking system.");
            if (target == null)
            {
                // Falls back to the objects named Player and Camera when none are assigned.
                target = GameObject.Find("Player").transform;
            }

            if (camera == null)
            {
                camera = GameObject.Find("Camera").GetComponent<Camera>();
            }
        }

        protected override void CoreStart()
        {
            if (target != null)
            {
                target.gameObject.RequestExpose(this);
                // Sends its own transform as the forward reference after asking the target to
                // expose itself.
                Interact(new ExposeForwardReference(this, transform));
            }
        }

        protected override void CoreUpdate()
        {
            float x = Input.GetAxis("Mouse X");

            transform.position = target.position;

            transform.rotation = Quaternion.FromToRotation(transform.up, target.up) * transform.rotation;

            transform.Rotate(0, x * rotateSpeed * Time.deltaTime, 0, Space.Self);
            // Forward is rotated by tilt about the boom's right axis, scaled by distance and
            // subtracted. With tilt 45 and distance 14 this places the camera about 9.9 back and
            // 9.9 up.
            camera.transform.position = transform.position - Quaternion.AngleAxis(tilt, transform.right) * transform.forward * distance;
            camera.transform.up = transform.up;
            
            camera.transform.rotation = Quaternion.FromToRotation(camera.transform.up, target.up) * camera.transform.rotation;
            camera.transform.LookAt(transform.position + transform.forward * cameraFocusDistance, transform.up);

            RaycastHit hit;
            if (keepInView && Physics.Raycast(target.position + target.up * 0.5f, camera.transform.position - target.position, out hit, defaultDistance))
            {
                // The Lerp factor is frame time times viewCorrectionSpeed, for example 0.016 × 5 =
                // 0.08 of the gap closed per frame.
                distance = Mathf.Lerp(distance, hit.distance, Time.deltaTime * viewCorrectionSpeed);
            }
            else if (distance != defaultDistance)
            {
                distance = Mathf.Lerp(distance, defaultDistance, Time.deltaTime * viewCorrectionSpeed);
            }
        }

        protected void Log(string message)
        {
            Debug.Log(message);
        }
    }
}
