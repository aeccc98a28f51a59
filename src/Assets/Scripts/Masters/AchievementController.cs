using System.Linq;
using UnityEngine;

public static class AchievementController
{
	public const string LION_ACHIEV_ID = "lion_beach_racer_score";
	public static readonly int[] LION_VALUES = { 10, 25, 50, 100, 200 };

	// Progress is the share of the thresholds reached; the best one is kept.
	public static void CalculateProgressAndReport(string id, int score, int[] values)
	{
		int progress = values.Count(v => score >= v) * 100 / values.Length;
		PlayerPrefs.SetInt(id, Mathf.Max(progress, PlayerPrefs.GetInt(id)));
		Debug.Log("Achievement " + id + ": " + PlayerPrefs.GetInt(id) + "%");
	}
}
