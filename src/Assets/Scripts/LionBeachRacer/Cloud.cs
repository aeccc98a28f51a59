/*
 * Background cloud that respawns on each enable beyond the map's right edge, at a random height
 * with a random sprite. It drifts left at a random fraction of the spawner's speed and goes to
 * OnExitingMap once its right edge passes the map's left edge.
 */
using UnityEngine;

namespace LionBeachRacer
{
    public class Cloud : Entity
    {
        public Sprite[] spriteArray;
        private float speed;
        private int spriteWidth;

        private void Start()
        {

        }

        void OnEnable()
        {
            transform.position = new Vector3(GameManager.instance.GetMapSize().max.x + 800, Random.Range(GameManager.instance.GetMapSize().min.y, 4f * GameManager.instance.GetMapSize().max.y), 5);

            int index = Random.Range(0, spriteArray.Length);
            GetComponent<SpriteRenderer>().sprite = spriteArray[index];

            spriteWidth = (int)(2 * GetComponent<SpriteRenderer>().bounds.extents.x);
            // The fraction lies between 2/30 and 5/30, about 0.07 to 0.17 of the spawner speed, so
            // clouds lag the foreground.
            speed = Random.Range(2f, 5f) / 30f;
        }

        protected override void MoveEntity()
        {
            transform.Translate(-Spawner.instance.GetSpeed() * speed * GameManager.instance.deltaTime, 0, 0);
        }

        protected override void Update()
        {
            MoveEntity();

            float rightPosition = transform.position.x + spriteWidth;
            if (rightPosition < GameManager.instance.GetMapSize().min.x)
            {
                OnExitingMap();
            }
        }
    }
}
