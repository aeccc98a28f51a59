/*
 * SetCostume picks the first costume with that name, or null if none matches, and on save stores
 * the name under "costume" even when nothing matched.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CostumeData
{
	public string name;
	public Sprite extraAsset;
}

public class PlayerCostume : MonoBehaviour
{
	public List<CostumeData> costumes;
	CostumeData current;

	public void SetCostume(string name, bool save)
	{
		current = costumes.Find(c => c.name == name);
		if (save)
		{
			PlayerPrefs.SetString("costume", name);
		}
	}

	public CostumeData GetCostumeData()
	{
		return current;
	}
}
