/*
 * Each frame for duration seconds, swaps the last random offset within ±amount for a new one so
 * offsets don't pile up; at the end it removes the last one and calls done, if any.
 */
namespace BriteRa
{
	using System;
	using System.Collections;
	using UnityEngine;

	public class ScreenShake : MonoBehaviour
	{
		public void StartShake(Vector2 amount, float duration, Action done)
		{
			StartCoroutine(Shake(amount, duration, done));
		}

		IEnumerator Shake(Vector2 amount, float duration, Action done)
		{
			Vector3 offset = Vector3.zero;
			for(float time = 0; time < duration; time += Time.deltaTime)
			{
				transform.position -= offset;
				offset = new Vector3(UnityEngine.Random.Range(-amount.x, amount.x), UnityEngine.Random.Range(-amount.y, amount.y));
				transform.position += offset;
				yield return null;
			}
			transform.position -= offset;
			done?.Invoke();
		}
	}
}
