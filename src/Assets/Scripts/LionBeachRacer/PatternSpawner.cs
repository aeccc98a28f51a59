/*
 * Spawns patterns: each pattern is a template object whose children are spawned at their local
 * positions. A child can pass through a random choice and a spawn-rate check first. Names kept in
 * a list parallel to the patterns select a pattern, and patterns named Early are dropped once the
 * run clock passes earlyPatternTime. Subclasses hook in through the virtual lifecycle methods and
 * SpawnObject.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LionBeachRacer
{
    // Patterns are inactive objects whose children are spawned at their local positions.
    public class PatternSpawner : MonoBehaviour
    {
        public List<GameObject> patterns;
        public List<string> spawnPatternsNames;
        public float earlyPatternTime = 30f;
        float time;

        protected virtual void Awake()
        {
            // Built once from the patterns. Both lists must keep the same order, and
            // RemovePatterns preserves it.
            spawnPatternsNames = patterns.ConvertAll(p => p.name);
        }

        protected virtual void Start()
        {
        }

        protected virtual void Update()
        {
            // Run time on the game manager's clock, used only for removing early patterns.
            time += GameManager.instance.deltaTime;
        }

        protected virtual void OnDestroy()
        {
        }

        public void SpawnPattern(string patternName)
        {
            // An unknown name gives IndexOf -1, and indexing with it throws.
            foreach (Transform child in patterns[spawnPatternsNames.IndexOf(patternName)].transform)
            {
                GameObject prefab = child.gameObject;
                RandomSpawn random = child.GetComponent<RandomSpawn>();
                if (random)
                {
                    int index = random.GetSpawn();
                    // -1 means this child spawns nothing.
                    if (index == -1)
                    {
                        continue;
                    }
                    prefab = random.prefabs[index];
                }
                Entity entity = prefab.GetComponent<Entity>();
                // An object with an Entity whose spawn-rate check fails is skipped; an object
                // without an Entity always spawns.
                if (entity && !entity.CheckSpawnRate())
                {
                    continue;
                }
                GameObject go = ObjectPool.SpawnGameObject(prefab);
                // The child's local position becomes the world position, so where the pattern
                // object itself sits does not matter.
                go.transform.position = child.localPosition;
                SpawnObject(go);
            }
        }

        public void SpawnRandomPattern()
        {
            // Random.Range with ints excludes the upper bound, so every name can be picked; an
            // empty list throws.
            SpawnPattern(spawnPatternsNames[Random.Range(0, spawnPatternsNames.Count)]);
        }

        public void RemovePatterns(int index)
        {
            patterns.RemoveAt(index);
            spawnPatternsNames.RemoveAt(index);
        }

        protected virtual void SpawnObject(GameObject obj)
        {
        }

        // "Early" patterns only spawn while the run is young.
        public void CheckForEarlyPatternRemoval()
        {
            // Runs backward so that a removal does not shift the names still to be checked, and
            // before earlyPatternTime nothing is removed. For example, at 30 s the names Tutorial,
            // Early1, Pattern1 and Pattern2 become Tutorial, Pattern1 and Pattern2.
            for (int i = spawnPatternsNames.Count - 1; i >= 0 && time >= earlyPatternTime; i--)
            {
                if (spawnPatternsNames[i].StartsWith("Early"))
                {
                    RemovePatterns(i);
                }
            }
        }
    }
}
