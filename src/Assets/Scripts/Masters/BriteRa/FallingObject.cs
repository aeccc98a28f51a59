/*
 * Moves a pooled object down by fallSpeed times the manager's deltaTime until Collected stops it,
 * and sends it back to the pool once its collider's top is below the view's bottom. OnEnable
 * clears the stop and re-enables the collider, because pooled copies are reused. The two
 * coroutines, which knock it aside or blink it out, run only when passed to StartCoroutine.
 */
namespace BriteRa
{
	using System.Collections;
	using UnityEngine;

	// Falls until caught; tagged "Good" or "Bad".
	public class FallingObject : MonoBehaviour
	{
		public float fallSpeed = 300f;
		public bool stopMoving;

		void OnEnable()
		{
			stopMoving = false;
			GetComponent<Collider2D>().enabled = true;
		}

		void Update()
		{
			if(!stopMoving)
			{
				transform.Translate(0, -fallSpeed * GameManager.instance.deltaTime, 0);
			}
			if(transform.position.y + GetTopOffset() < GameManager.instance.GetMapSize().min.y)
			{
				ObjectPool.RemoveObject(gameObject);
			}
		}

		public void Collected()
		{
			stopMoving = true;
		}

		public float GetTopOffset()
		{
			return GetComponent<Collider2D>().bounds.max.y - transform.position.y;
		}

		public float GetBottomOffset()
		{
			return GetComponent<Collider2D>().bounds.min.y - transform.position.y;
		}

		// Knocked off the stack, it falls away.
		public IEnumerator HitByGreenItem()
		{
			transform.parent = null;
			GetComponent<Collider2D>().enabled = false;
			stopMoving = false;
			float side = Random.Range(-400f, 400f);
			for(float time = 0; time < 1f && gameObject.activeSelf; time += GameManager.instance.deltaTime)
			{
				transform.Translate(side * GameManager.instance.deltaTime, 0, 0);
				yield return null;
			}
		}

		public IEnumerator FlashOut(float delay)
		{
			SpriteRenderer sprite = GetComponent<SpriteRenderer>();
			// Uses real time, so the blink finishes even while paused; it toggles 20 times a
			// second, e.g. time 0.12 gives 2, which is even, so the sprite is shown.
			for(float time = 0; time < delay; time += Time.deltaTime)
			{
				sprite.enabled = (int)(time * 20) % 2 == 0;
				yield return null;
			}
			sprite.enabled = true;
			ObjectPool.RemoveObject(gameObject);
		}

		public void HitByLapis()
		{
			ObjectPool.RemoveObject(gameObject);
		}
	}
}
