/*
 * Shows a roar for a set time: swaps in the roaring head, scales and enables bigRoar and plays the
 * clip, and Update undoes it all once the timer reaches zero. A big roar sets a flag that blocks
 * ordinary roars until it ends, and its end asks the Spawner for a platform.
 */
using UnityEngine;

namespace LionBeachRacer
{
    // The roar: the roaring head and the BigRoar hitbox for a while; the big one is longer and wider.
    public class PlayerRoar : MonoBehaviour
    {
        public GameObject bigRoar;
        public SpriteRenderer head;
        public Sprite normalHead;
        public Sprite roarHead;
        public AudioClip roarClip;
        public float roarTime = 0.5f;
        public float bigRoarTime = 5f;
        public float bigRoarScale = 3f;
        float time;
        bool bigRoarActive;

        public void Roar()
        {
            // Skipping matters here: StartRoar would reset the timer to roarTime and the scale to
            // 1, which would cut a big roar short.
            if (!bigRoarActive)
            {
                StartRoar(roarTime, 1);
            }
        }

        public void ActivateBigRoar()
        {
            bigRoarActive = true;
            StartRoar(bigRoarTime, bigRoarScale);
        }

        public bool IsBigRoarActive()
        {
            return bigRoarActive;
        }

        void StartRoar(float duration, float scale)
        {
            time = duration;
            head.sprite = roarHead;
            bigRoar.transform.localScale = new Vector3(scale, scale, 1);
            bigRoar.SetActive(true);
            SoundManager.PlaySFXSound(roarClip);
        }

        void Update()
        {
            // Zero or below means no roar is running, so nothing is done.
            if (time <= 0)
            {
                return;
            }
            time -= GameManager.instance.deltaTime;
            if (time > 0)
            {
                return;
            }
            bigRoar.SetActive(false);
            head.sprite = normalHead;
            if (bigRoarActive)
            {
                bigRoarActive = false;
                Spawner.instance.SpawnAfterRoarPlatform();
            }
        }
    }
}
