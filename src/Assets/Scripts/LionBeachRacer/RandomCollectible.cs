/*
 * Spawn point that picks collectible type 1, type 0 or none (-1), with odds that shift as the
 * session's running time grows.
 */
using UnityEngine;

namespace LionBeachRacer
{
    public class RandomCollectible : RandomSpawn
    {
        TrophyActivator trophy;

        private void OnEnable()
        {
            if (GameManager.instance == null)
            {
                UnityEngine.Debug.LogWarning("RandomCollectible can't find GameManager. This object is deactivated for your own saftey!");
                gameObject.SetActive(false);
                return;
            }
            trophy = GameManager.instance.GetComponent<TrophyActivator>();
        }

        public override int GetSpawn()
        {
            // Spawn type 1 (music note) increasingly shows up over time
            float random = Random.Range(0f, 1);
            // Let t = min(1, runningTime/100). At t = 0 the odds are 25% type 1, 25% type 0 and
            // 50% nothing. By a runningTime of 100 both thresholds meet at 0.5, so the two types
            // split the roll and -1 almost never returns.
            if (random > (0.75f - Mathf.Min(1, GameManager.instance.runningTime / 100f) * 0.25f))
            {
                return 1;
            }
            else if (random < (0.25f + Mathf.Min(1, GameManager.instance.runningTime / 100f) * 0.25f))
            {
                return 0;
            }
            return -1;
        }

        public override Color GetGizmoColor()
        {
            return Color.yellow;
        }
    }
}
