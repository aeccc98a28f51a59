/*
 * Base for scrolling world objects: each Update moves the object left by the spawner's speed. Once
 * OnSpawned has added a kinematic Rigidbody2D, the move goes through that body. Far enough past
 * the map's left side, the object goes to OnExitingMap, which by default returns it to the pool.
 */
using UnityEngine;

namespace LionBeachRacer
{
    public class Entity : MonoBehaviour
    {
        float length = 100;
        Rigidbody2D rigidbody2D;

        public virtual void OnSpawned()
        {
            if (rigidbody2D == null)
            {
                // The body is added once and kept, so pooled objects reuse it on later spawns.
                // Kinematic means physics does not push it.
                rigidbody2D = gameObject.AddComponent<Rigidbody2D>();
                rigidbody2D.bodyType = RigidbodyType2D.Kinematic;
                rigidbody2D.interpolation = RigidbodyInterpolation2D.None;
            }
        }

        public virtual bool CheckSpawnRate()
        {
            return true;
        }

        // Returning false means the player will take damage
        public virtual bool OnHit(PlayerController player)
        {
            return true;
        }

        void OnEnable()
        {
            if (GetComponent<Collider2D>())
            {
                // The exit margin is twice the collider's width (4 times its half-width), or 3000
                // without a collider.
                length = 4 * GetComponent<Collider2D>().bounds.extents.x;
            }
            else
            {
                length = 3000;  // Default
            }
        }

        protected virtual void MoveEntity()
        {
            if (rigidbody2D == null)
            {
                transform.Translate(-Spawner.instance.GetSpeed() * GameManager.instance.deltaTime, 0, 0);
            }
            else
            {
                rigidbody2D.position -= new Vector2(Spawner.instance.GetSpeed() * GameManager.instance.deltaTime, 0);
            }

            float rightPosition = transform.position.x + length;
            var threshold = 2f; // We have to start outside of game area for the bullet time effect
            var mapSize = GameManager.instance.GetMapSize();
            // For example, mapSize.min.x -1000 and length 200 mean removal once x drops below
            // -2200.
            if (rightPosition < threshold * mapSize.min.x)
            {
                OnExitingMap();
            }
        }

        public virtual void OnExitingMap()
        {
            ObjectPool.RemoveObject(gameObject);
        }

        protected virtual void Update()
        {
            MoveEntity();
        }
    }
}
