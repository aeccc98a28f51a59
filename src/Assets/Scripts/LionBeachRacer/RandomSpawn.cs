using System.Collections.Generic;
using UnityEngine;

namespace LionBeachRacer
{
    public class RandomSpawn : MonoBehaviour
    {
        public List<GameObject> prefabs;

        // The index of the prefab to spawn, -1 for none.
        public virtual int GetSpawn()
        {
            return Random.Range(0, prefabs.Count);
        }

        public virtual Color GetGizmoColor()
        {
            return Color.white;
        }
    }
}
