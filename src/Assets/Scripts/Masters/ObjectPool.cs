using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
	static Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

	// An inactive copy of the prefab if there is one, else a new copy named as the prefab; active.
	public static GameObject SpawnGameObject(GameObject prefab)
	{
		if (!pools.TryGetValue(prefab, out List<GameObject> pool))
		{
			pools[prefab] = pool = new List<GameObject>();
		}
		pool.RemoveAll(go => !go);
		GameObject copy = pool.Find(go => !go.activeSelf);
		if (copy == null)
		{
			copy = Object.Instantiate(prefab);
			copy.name = prefab.name;
			pool.Add(copy);
		}
		copy.SetActive(true);
		return copy;
	}

	public static void RemoveObject(GameObject go)
	{
		go.SetActive(false);
	}
}
