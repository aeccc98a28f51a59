/*
 * Turns trophy slots into effects in play. The first fires a big roar once the game is unpaused.
 * The second enables the rose shield, whose OnEnable resets its life and timer. The third grants a
 * second chance, and the fourth and fifth change the player's costume.
 */
namespace LionBeachRacer
{
	using UnityEngine;
	using System.Collections;
	using GAF.Core;

	using BriteRa;

	public class TrophyActivator : AbstractTrophyActivator
	{
		public RoseShield roseShield;
		public GAFBakedMovieClip trophy1Clip;

		protected override void Awake()
		{
			base.Awake();
		}

		protected override void ActivateTrophy1()
		{
			base.ActivateTrophy1 ();
			StartCoroutine (WaitForStart ());
		}

		private IEnumerator WaitForStart()
		{
			// The roar waits until the game is unpaused and is skipped entirely while the tutorial
			// is active.
			while(GameManager.instance.IsPaused())
			{
				yield return null;
			}

			if(!GameManager.instance.TutorialActive())
			{
				PlayerRoar	playerRoar = GameManager.instance.player.GetComponent<PlayerRoar>();
				playerRoar.ActivateBigRoar();
			}
		}

		protected override void ActivateTrophy2()
		{
			base.ActivateTrophy2 ();

			roseShield.gameObject.SetActive(true);
		}

		protected override void ActivateTrophy3()
		{
			base.ActivateTrophy3();

			GameManager.instance.ActivateSecondChance();
		}

		protected override void ActivateTrophy4()
		{
			// Unlike the other slots, these two do not call the base method. The new costume's
			// extra asset becomes PlayerRoar's normalHead.
			playerCostume.SetCostume("lion_humanzoo", false);

			GameManager.instance.player.GetComponent<PlayerRoar>().normalHead = playerCostume.GetCostumeData().extraAsset;
		}

		protected override void ActivateTrophy5()
		{
			playerCostume.SetCostume("lion_adventure", false);

			GameManager.instance.player.GetComponent<PlayerRoar>().normalHead = playerCostume.GetCostumeData().extraAsset;
		}
		
		private IEnumerator PlayTrophy1Animation()
		{
			trophy1Clip.gameObject.SetActive(true);

			while(trophy1Clip.isPlaying())
			{
				yield return null;
			}

			trophy1Clip.gameObject.SetActive(false);
		}
	}
}
