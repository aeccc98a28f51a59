/*
 * Shows 3, 2 and 1 for about a second of Time.deltaTime each, then clears the text and raises
 * countDownOver; DoNotDestroy keeps the object across scene loads.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;

public class CountdownText : MonoBehaviour
{
	public event Action countDownOver;

	// Counts 3, 2, 1 in real time, since the game is paused meanwhile.
	public void StartCountdown()
	{
		StartCoroutine(Countdown());
	}

	IEnumerator Countdown()
	{
		TMP_Text text = GetComponent<TMP_Text>();
		for (int i = 3; i > 0; i--)
		{
			text.text = i.ToString();
			for (float time = 0; time < 1; time += Time.deltaTime)
			{
				yield return null;
			}
		}
		text.text = "";
		countDownOver?.Invoke();
	}

	public void DoNotDestroy()
	{
		DontDestroyOnLoad(gameObject);
	}
}
