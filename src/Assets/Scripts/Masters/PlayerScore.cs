/*
 * A plain running total; each gem counts as one point.
 */
using UnityEngine;

public class PlayerScore : MonoBehaviour
{
	public Transform roarMeterContainer;
	int score;

	public int GetScore()
	{
		return score;
	}

	public void AddScore(int amount)
	{
		score += amount;
	}

	public void AddGem()
	{
		AddScore(1);
	}
}
