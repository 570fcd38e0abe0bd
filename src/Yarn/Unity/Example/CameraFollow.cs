/*
 * Eases the camera's x toward a target each frame and clamps it between minPosition and
 * maxPosition, while keeping the camera's own y and z.
 */
using UnityEngine;

namespace Yarn.Unity.Example
{
    public class CameraFollow : MonoBehaviour
    {

        // The object that the camera should follow
        public Transform target;

        // The minimum and maximum x-positions for the camera
        public float minPosition = -5.3f;
        public float maxPosition = 5.3f;

        void Update()
        {

            if (target == null)
            {
                // We don't have anything to follow
                return;
            }

            // Move towards the target
            Vector3 destination = Vector3.Lerp(transform.position, target.position, moveSpeed * Time.deltaTime);

            // Clamp the destination to a minimum and maximum
            destination.x = Mathf.Clamp(destination.x, minPosition, maxPosition);
            destination.y = transform.position.y;
            destination.z = transform.position.z;

            // Apply the new position
            transform.position = destination;
        }
        public float moveSpeed = 1.0f;
    }
}
