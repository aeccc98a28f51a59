/*
 * Each enable rolls once: about one time in four it shows the stalactite objects and hides the
 * normal ones, otherwise the reverse, so every re-enable rerolls the look.
 */
namespace LionBeachRacer
{
	using System.Collections.Generic;
	using UnityEngine;

	using BriteRa;

	public class StalaciteVariation : MonoBehaviour 
	{
		public List<GameObject> stalaciteObjects;
		public List<GameObject> normalObjects;

		void OnEnable () 
		{
			if(Random.Range(0f, 1f) > 0.75f)
			{
				foreach(GameObject go in stalaciteObjects)
				{
					go.SetActive(true);
				}
				foreach(GameObject go in normalObjects)
				{
					go.SetActive(false);	
				}
			}
			else
			{
				foreach(GameObject go in stalaciteObjects)
				{
					go.SetActive(false);
				}
				foreach(GameObject go in normalObjects)
				{
					go.SetActive(true);	
				}
			}
		}
	}
}
