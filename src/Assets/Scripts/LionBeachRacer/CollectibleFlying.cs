/*
 * A coroutine moves an item in a straight line onto a target, which may be moving, over a given
 * time, then returns the item to the pool.
 */
using System.Collections;
using UnityEngine;

namespace LionBeachRacer
{
    public class CollectibleFlying : MonoBehaviour
    {
        // Moves the item onto the target in that time, then back into the pool.
        public void StartFlying(GameObject item, GameObject target, float duration)
        {
            StartCoroutine(Fly(item, target, duration));
        }

        IEnumerator Fly(GameObject item, GameObject target, float duration)
        {
            Vector3 start = item.transform.position;
            // Uses Unity's Time.deltaTime, not the game manager's, and the last frame stops short
            // of the target. At 30 frames a second a 0.5 s flight takes about 15 frames; a
            // duration of zero removes the item at once.
            for (float time = 0; time < duration; time += Time.deltaTime)
            {
                item.transform.position = Vector3.Lerp(start, target.transform.position, time / duration);
                yield return null;
            }
            ObjectPool.RemoveObject(item);
        }
    }
}
