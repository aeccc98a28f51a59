/*
 * Runs the tutorial as a step machine. It pauses at set times and waits for a touch on the correct
 * side. It then unpauses and performs the matching jump or roar, and finally hands over to normal
 * spawning.
 */
namespace LionBeachRacer
{
	using UnityEngine;
	using UnityEngine.UI;

	using BriteRa;

	public class Tutorial : TutorialController 
	{
		public PlayerController player;
		
		bool spawning;
		
		protected override void Init()
		{
			Spawner.instance.SpawnTutorial();
		}
		
		protected override void DoStep()
		{
			switch(currentStep)
			{
				case 0:
				{	
					// At 4.35 seconds the game pauses and the hint image's alpha pulses toward 0.5
					// and back every half second, looping forever through -1.
					if(time >= 4.35)
					{
						SetPaused(true);
						NextStep();

						GameObject tutImage = GetStepUI().transform.Find("Image").gameObject;
						LeanTween.alphaCanvas(tutImage.GetComponent<CanvasGroup>(), 0.5f, 0.5f).setEaseInOutSine().setLoopPingPong(-1);
					}
				}
				break;
				
				case 1:
				{
					ProcessTouches();
				}
				break;
				
				case 2:
				{	
					if(time >= 18.5f)
					{
						SetPaused(true);
						NextStep();

						GameObject tutImage = GetStepUI().transform.Find("Image").gameObject;
						LeanTween.alphaCanvas(tutImage.GetComponent<CanvasGroup>(), 0.5f, 0.5f).setEaseInOutSine().setLoopPingPong(-1);
					}
				}
				break;
				
				case 3:
				{
					ProcessTouches();
				}
				break;
				
				case 4:
				{
					// Two seconds into step 4, regular spawning starts; the spawning flag stops it
					// from restarting every frame. At 6.5 seconds the tutorial moves on.
					if(timeThisStep >= 2 && !spawning)
					{
						spawning = true;
						Spawner.instance.StartSpawning();
					}

					if(timeThisStep >= 6.5f)
					{
						NextStep();
					}
				}
				break;
			}
		}
		
		protected override void OnTouchAnywhere(TouchInfo info)
		{
			if(currentStep == 1)
			{
				// Step 1 only passes on a touch with negative x, which jumps; step 3 needs
				// positive x, which roars. A touch on the other side leaves the game paused.
				if(info.position.x < 0)
				{
					NextStep();
					SetPaused(false);
					player.Jump();
				}
			}

			if(currentStep == 3)
			{
				if(info.position.x > 0)
				{
					NextStep();
					SetPaused(false);
					player.GetComponent<PlayerRoar>().Roar();
				}
			}
		}
	}
}
