/*
 * Heart pickup that scrolls with the world and hops, then falls under its own speed until a short
 * downward ray finds something. Player contact adds one health, plays the sound and returns the
 * heart to the pool.
 */
using UnityEngine;

namespace LionBeachRacer 
{
    public class DroppedHeart : Entity
    {
        float currentSpeed;
        public float fallSpeed = 550f;
        public AudioClip pickupClip;

        void OnEnable()
        {
            // A negative start speed makes the heart rise first, because MoveEntity moves it down
            // by currentSpeed.
            currentSpeed = -fallSpeed;
        }

        protected override void MoveEntity()
        {
            base.MoveEntity();
            LayerMask mask = 1 << LayerMask.NameToLayer("Ignore Raycast");
            float colliderYOffsetFromCenter = GetComponent<Collider2D>().bounds.extents.y;
            RaycastHit2D check = Physics2D.Raycast(transform.position, Vector2.down, colliderYOffsetFromCenter, ~mask);
            // Touched ground
            if (check)
            {
                // Pushes the heart up by the overlap so the collider's bottom rests on the hit
                // point.
                transform.position += Vector3.up * (colliderYOffsetFromCenter - check.distance);                
            }
            else    // Still in air
            {
                transform.position += Vector3.down * currentSpeed * GameManager.instance.deltaTime;
                // The speed grows by a tenth of fallSpeed each frame, not each second. With 550 it
                // goes -550, -495 and so on, reaching 0 after 10 frames and the 550 cap after 20.
                currentSpeed = Mathf.Min(currentSpeed + fallSpeed * 0.1f, fallSpeed);
            }
        }

        private void OnTriggerEnter2D(Collider2D col)
        {
            if (col.tag == "Player" && col.GetComponent<PlayerHealth>() != null)
            {
                col.GetComponent<PlayerHealth>().AddHealth(1);
                SoundManager.PlaySFXSound(pickupClip, 1f);
                ObjectPool.RemoveObject(gameObject);
            }
        }

        public override void OnExitingMap()
        {
            ObjectPool.RemoveObject(gameObject);
        }
    }
}
