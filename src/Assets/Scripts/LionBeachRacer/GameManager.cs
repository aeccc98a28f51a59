/*
 * Runs a game session as a static singleton. Start prepares the tutorial, countdown and trophies,
 * and CountdownOver starts the world moving, plus spawning outside the tutorial. Lost stops the
 * world and waits 0.3 seconds of game time, then either ends the game or consumes an armed second
 * chance through ContinueAfterAd. The revive lifts the player onto a platform while every Entity
 * slides left, then reruns the countdown, and AfterAdCountdown restarts the world. Update
 * accumulates unpaused running time for RandomCollectible's spawn odds.
 */
using System.Collections;
using UnityEngine;

namespace LionBeachRacer
{
    public class GameManager : AbstractGameManager
    {
        public static GameManager instance;
        public AudioClip successClip;
        public AudioClip failClip;
        [SerializeField]
        ParticleClouds clouds;
        public PlayerController player;
        GameObject safePlatform;
        bool secondChance = false;

        public float runningTime = 0;

        void Awake()
        {
            // The first instance becomes the shared one. A later one only logs an error and leaves
            // instance pointing at the first.
            if (instance == null)
            {
                instance = this;
            }
            else
            {
                UnityEngine.Debug.LogError("Multiple GameManagers");
            }

            SetOrientation(ScreenOrientation.LandscapeRight);
        }

        private void OnDestroy()
        {
            // Clearing the static lets the next GameManager claim it in Awake.
            instance = null;
        }

        void Start()
        {
            CheckTutorial();
            InitCountdown();
            countdownText.DoNotDestroy();   // Continue to countdown after ad
            ActivateTrophies();
        }

        protected override void CountdownOver()
        {
            base.CountdownOver();
            Spawner.instance.StartMoving();

            // Only start spawning if we aren't in the tutorial
            if (!instance.TutorialActive())
            {
                Spawner.instance.StartSpawning();
            }
            player.enabled = true;
        }

        public void ActivateSecondChance()
        {
            secondChance = true;
        }

        public bool IsSecondChanceActive()
        {
            return secondChance;
        }

        public override void ContinueAfterAd()
        {
            // Healing by 99 and a long invulnerability keep the player alive through the rescue.
            // Disabling the player leaves its movement to the tween.
            player.GetComponent<PlayerHealth>().AddHealth(99);
            player.GetComponent<PlayerHealth>().SetInvurnability(99);
            player.enabled = false;
	        player.GetComponent<AnimationLayer>().Play("jump", true, true);
            player.transform.rotation = Quaternion.Euler(0, 0, 0);
            StartCoroutine(JumpToPlatform());
        }

        IEnumerator JumpToPlatform()
        {
            float colRadius = 2000;
            int platforms = 0;
            GameObject nearestPlatform = null;
            // The radius doubles each pass (2000, 4000, 8000 and so on) until a Ground collider is
            // found at or ahead of the player in x. Among those, the one with the smallest y
            // offset, the lowest, is kept. platforms serves only as a found flag.
            while (platforms == 0)
            {
            	Collider2D[] cols = Physics2D.OverlapCircleAll(player.transform.position, colRadius);
                colRadius *= 2;
	       		platforms = 0;
            	float dist = float.MaxValue;
            	foreach (var col in cols)
                {
                    if (col.tag != "Ground") { continue; }

		            Vector2 currentDist = col.transform.position - player.transform.position;
		            if (currentDist.y < dist && Mathf.Sign(currentDist.x) == 1)
                    {
                        dist = currentDist.y;
                        nearestPlatform = col.gameObject;
                        ++platforms;
		            }
	            }
            }
        	
            // The aim point is 100 above the top of the platform's collider. A ray cast down 10000
            // from there that hits Ground sets the target 300 above the hit.
            float ySpot = nearestPlatform.transform.position.y + 2 * nearestPlatform.GetComponent<Collider2D>().bounds.extents.y + 100;

            RaycastHit2D ray = Physics2D.Raycast(new Vector3(nearestPlatform.transform.position.x, ySpot), new Vector2(0, -1), 10000);
        	if (ray && ray.collider && ray.collider.tag == "Ground")
            {
                ySpot = ray.point.y + 300;
	        }
	        else
	        {
                UnityEngine.Debug.Log("Didn't find any platform to land safely on!");
            }

            float moveSpeed = 1000f;
        	Vector2 deltaPos = new Vector3(nearestPlatform.transform.position.x, ySpot) - player.transform.position;
            // At 1000 units per second, an offset of (3000, 4000) takes 5 seconds.
            float moveDuration = deltaPos.magnitude / moveSpeed;
            LeanTween.move(player.gameObject, new Vector3(player.transform.position.x, ySpot, 0), moveDuration);
            // The player moves only vertically. Every Entity slides left by the horizontal offset
            // over the same time, so the world comes to the player.
            Entity[] entities = FindObjectsOfType<Entity>();
            foreach (var entity in entities)
            {
                LeanTween.moveX(entity.gameObject, entity.transform.position.x - deltaPos.x, moveDuration).setEaseOutSine();
            }

            CameraFollow cam = Camera.main.GetComponent<CameraFollow>();
            while (LeanTween.isTweening(player.gameObject))
            {
                cam.Track();
                yield return null;
            }

            player.SetSpeed(0);
            player.enabled = true;
            clouds.ResumeSystems();
            Resume(false);
            while (!player.isGrounded)
            {
                yield return null;
            }

            player.RotateToGroundInstantly();
            foreach (var material in player.GetComponent<PlayerHealth>().materials)
            {
                material.SetFloat("_FlashAmount", 0);
            }

            Pause(false);
            countdownText.StartCountdown();
            // AfterAdCountdown unsubscribes itself, so a later countdown does not rerun it.
            countdownText.countDownOver += AfterAdCountdown;
        }

        void AfterAdCountdown()
        {
            
            Resume(false);
            Spawner.instance.StartMoving();
            player.GetComponent<PlayerHealth>().DisableInvurnability();
            // Swaps the long rescue invulnerability for a short window of 2.
            player.GetComponent<PlayerHealth>().SetInvurnability(2);
            countdownText.countDownOver -= AfterAdCountdown;
        }

        public override void DoAchievementCalls()
        {
            AchievementController.CalculateProgressAndReport(AchievementController.LION_ACHIEV_ID, player.GetComponent<PlayerScore>().GetScore(), AchievementController.LION_VALUES);
        }

        public override void Lost()
        {
            player.RemoveJumps();
            Spawner.instance.StopMoving();
            StartCoroutine(LostProcess());
        }

        IEnumerator LostProcess()
        {
            float waitTime = 0.3f;
            while (waitTime > 0)
            {
                waitTime -= deltaTime;
                yield return null;
            }
            
            clouds.PauseSystems();
            if (secondChance)
            {
                // Cleared before reviving, so one armed second chance gives one revive.
                secondChance = false;
                ContinueAfterAd();
            }
            else
            {
                SoundManager.PlaySFXSound(failClip, 1f);
                base.Lost();
            }
        }

        private void Update()
        {
            if (!IsPaused())
            {
                // Counts only unpaused time. RandomCollectible reads it to shift its spawn odds.
                runningTime += instance.deltaTime;
            }
        }
    }
}
