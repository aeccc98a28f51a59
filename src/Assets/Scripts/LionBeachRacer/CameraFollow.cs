/*
 * Keeps the camera's y on the player with a lerp weighted by distance and never lets it drop below
 * cameraBounds. It widens the orthographic view while the player is airborne and eases it back
 * once grounded. Track repeats only the follow and floor steps.
 */
using UnityEngine;

namespace LionBeachRacer
{
    public class CameraFollow : MonoBehaviour
    {
        public PlayerController trackingObject;
        private float speed;
        private float focusPoint;
        private float cameraPosition;
        private float cameraSpeed;
        [SerializeField]
        private float zoomAmount;
        private float zoomMultiplier;
        [SerializeField]
        private float cameraBounds;
        private float timeGrounded = 0;
        private float timeNotGrounded = 0;

        private void Start()
        {
            transform.position = new Vector3(transform.position.x, trackingObject.transform.position.y, transform.position.z);
            cameraPosition = transform.position.y;
        }

        private void Update()
        {
            // Unity's bool check is false for a destroyed player too, so following stops then.
            if (!trackingObject)
            {
                return;
            }
            focusPoint = trackingObject.transform.position.y;
            float distance = Mathf.Abs(cameraPosition - focusPoint);
            // The lerp fraction grows with the gap. At distance 500 and deltaTime 0.016,
            // 500*0.08*0.016 = 0.64, and 1 - 1/1.64 ≈ 0.39, so the camera closes about 39% of the
            // gap. At distance 0 the fraction is 0 and nothing moves.
            cameraSpeed = 1f - 1f / ((distance * 0.08f) * GameManager.instance.deltaTime + 1f);
            if (cameraSpeed > 0)
            {
                cameraPosition = Mathf.Lerp(cameraPosition, focusPoint, cameraSpeed);

                transform.position = new Vector3(transform.position.x, cameraPosition, transform.position.z);
            }

            if (trackingObject.isGrounded)
            {
                // Each step is scaled by how long the current state has lasted. Grounded, the
                // multiplier eases toward 0 faster over time; airborne, it eases toward 1.
                zoomMultiplier = Mathf.Max(0, zoomMultiplier + (0 - zoomMultiplier) * GameManager.instance.deltaTime * timeGrounded);
                timeGrounded += GameManager.instance.deltaTime;
                timeNotGrounded = 0;
            }
            else
            {
                zoomMultiplier = Mathf.Min(1, zoomMultiplier + (1 - zoomMultiplier) * GameManager.instance.deltaTime * timeNotGrounded);
                timeNotGrounded += GameManager.instance.deltaTime;
                timeGrounded = 0;
            }

            zoomMultiplier = Mathf.Min(Mathf.Max(zoomAmount, trackingObject.transform.position.y / 3000), zoomMultiplier);
            if (cameraBounds > transform.position.y)
            {
                transform.position = new Vector3(transform.position.x, cameraBounds, transform.position.z);
            }

            // For example, zoomAmount 200 and multiplier 0.5 give a size of 868 against the base
            // 768.
            GetComponent<Camera>().orthographicSize = 768f + zoomAmount * zoomMultiplier;
        }

        public void Track()
        {
            focusPoint = trackingObject.transform.position.y;
            float distance = Mathf.Abs(cameraPosition - focusPoint);
            // Uses Time.deltaTime instead of GameManager.instance.deltaTime and leaves the zoom
            // alone. GameManager.JumpToPlatform calls this every frame while the player's tween
            // runs.
            cameraSpeed = 1f - 1f / ((distance * 0.08f) * Time.deltaTime + 1f);
            if (cameraSpeed > 0)
            {
                cameraPosition = Mathf.Lerp(cameraPosition, focusPoint, cameraSpeed);

                transform.position = new Vector3(transform.position.x, cameraPosition, transform.position.z);
            }
            if (cameraBounds > transform.position.y)
            {
                transform.position = new Vector3(transform.position.x, cameraBounds, transform.position.z);
            }
        }
    }
}
