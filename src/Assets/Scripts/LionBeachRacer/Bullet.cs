/*
 * Pooled projectile that adds travel along a set direction and speed to the world scroll it
 * inherits. It goes back to the pool when it leaves the map, touches Ground or dies.
 */
using UnityEngine;

namespace LionBeachRacer
{
    public class Bullet : Enemy
    {
        Vector2 direction;
        float speed;

        public void SetDirection(Vector2 dir)
        {
            // Normalizing makes the travel rate equal speed whatever vector length the caller
            // passes. The +90 turns the sprite, so direction (1,0) gives 90 degrees.
            direction = dir.normalized;
            transform.localRotation = Quaternion.Euler(0, 0, Mathf.Rad2Deg * Mathf.Atan2(direction.y, direction.x) + 90);
        }

        public void SetSpeed(float speed)
        {
            this.speed = speed;
        }

        public void OnDeath()
        {
            ObjectPool.RemoveObject(gameObject);
        }

        public override void OnExitingMap()
        {
            ObjectPool.RemoveObject(gameObject);
        }

        protected override void MoveEntity()
        {
            base.MoveEntity();
            transform.Translate(new Vector2(direction.x * speed * GameManager.instance.deltaTime,
                                           direction.y * speed * GameManager.instance.deltaTime));
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision.tag == "Ground")
            {
                ObjectPool.RemoveObject(gameObject);
            }
        }
    }
}
