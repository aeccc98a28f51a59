using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using BriteRa;
using LaserLightPanic;
using LionBeachRacer;
using Lion = LionBeachRacer;
using Laser = LaserLightPanic;
using Basket = BriteRa;

// Engine state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	public GameTests()
	{
		Engine.Clear();
		PlayerPrefs.DeleteAll();
	}

	// A new Lion game, run for so long (3.1 s: just past the countdown); its tutorial finished before unless asked.
	static Lion.GameManager LionGame(float seconds = 3.1f, bool tutorial = false, bool trophies = false)
	{
		PlayerPrefs.SetInt(typeof(Lion.Tutorial).FullName, tutorial ? 0 : 1);
		Scenes.Lion();
		Lion.TrophyActivator activator = Object.FindObjectOfType<Lion.TrophyActivator>();
		activator.trophy1 = activator.trophy2 = activator.trophy3 = activator.trophy4 = activator.trophy5 = trophies;
		Scenes.Run(seconds);
		return Lion.GameManager.instance;
	}

	static Laser.GameManager LaserGame(bool trophies = false)
	{
		PlayerPrefs.SetInt(typeof(Laser.Tutorial).FullName, 1);
		Scenes.Laser();
		Laser.TrophyActivator activator = Object.FindObjectOfType<Laser.TrophyActivator>();
		activator.trophy1 = activator.trophy4 = trophies;
		Scenes.Run(3.1f);
		return Laser.GameManager.instance;
	}

	// A copy of a template of the scene, where it is wanted.
	static T Spawn<T>(Transform template, Vector3 position)
	{
		GameObject go = ObjectPool.SpawnGameObject(template.gameObject);
		go.transform.position = position;
		return go.GetComponent<T>();
	}

	static Transform Crab()
	{
		return Spawner.instance.patterns.Find(p => p.name == "Pattern1").transform.Find("crab");
	}

	static void Touch(float x, float y = 0)
	{
		Scenes.Touch(new Vector3(x, y));
		Scenes.Run(0.05f);
	}

	static bool Playing(string clip)
	{
		return Object.FindObjectsOfType<AudioSource>().Any(s => s.isPlaying && s.clip.name == clip);
	}

	[Fact]
	public void L1_CountsDownThenMovesTheMapSpawnsPatternsAndSpeedsUp()
	{
		Lion.GameManager manager = LionGame(2.9f);
		Assert.True(manager.IsPaused());
		Assert.Equal("1", manager.countdownText.GetComponent<TMPro.TMP_Text>().text);
		Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
		Spawner spawner = Spawner.instance;
		spawner.earlyPatternTime = 5;
		Scenes.Run(0.2f);
		Assert.False(manager.IsPaused());
		Assert.InRange(spawner.GetSpeed(), 600, 610);
		Assert.NotEmpty(Object.FindObjectsOfType<Cloud>());
		Scenes.Run(6);
		Assert.True(Object.FindObjectsOfType<Entity>().Count(e => e.tag == "Ground") > 2);
		Assert.Equal(new[] { "Pattern1", "Pattern2" }, spawner.spawnPatternsNames);
		Assert.True(spawner.mapSpeedWithoutKnockback > 600);
	}

	[Fact]
	public void L2_TutorialWaitsForAJumpOnTheLeftAndARoarOnTheRightOnce()
	{
		Lion.GameManager manager = LionGame(3 + 4.4f, tutorial: true);
		Assert.True(manager.IsPaused());
		Assert.Equal(1, manager.tutorial.currentStep);
		Touch(500);
		Assert.True(manager.IsPaused());
		Assert.Equal(1, manager.tutorial.currentStep);
		Touch(-500);
		Assert.False(manager.IsPaused());
		Assert.False(manager.player.isGrounded);
		Scenes.Run(18.5f - 4.4f);
		Assert.True(manager.IsPaused());
		Assert.Equal(3, manager.tutorial.currentStep);
		Touch(500);
		Assert.True(manager.player.GetComponent<PlayerRoar>().bigRoar.activeSelf);
		Assert.Contains("Tutorial", Spawner.instance.spawnPatternsNames);
		Scenes.Run(2.1f);
		Assert.DoesNotContain("Tutorial", Spawner.instance.spawnPatternsNames);
		Scenes.Run(4.5f);
		Assert.False(manager.TutorialActive());
		Engine.Clear();
		Scenes.Lion();
		Scenes.Run(0.1f);
		Assert.False(Lion.GameManager.instance.TutorialActive());
	}

	[Fact]
	public void L3_LeftJumpsRightRoarsAwayEnemiesAndAnEnemyHitCostsALifeAndKnocksBack()
	{
		PlayerController lion = LionGame().player;
		Touch(-500);
		Assert.False(lion.isGrounded);
		Scenes.Run(1.5f);
		Enemy roared = Spawn<Enemy>(Crab(), lion.transform.position + new Vector3(300, 0));
		Touch(500);
		Assert.True(roared.IsDying());
		Scenes.Run(1);
		Spawner spawner = Spawner.instance;
		float speed = spawner.GetSpeed();
		Spawn<Enemy>(Crab(), lion.transform.position);
		Scenes.Run(0.05f);
		PlayerHealth health = lion.GetComponent<PlayerHealth>();
		Assert.Equal(2, health.lives);
		Assert.True(health.IsInvincible());
		Assert.True(spawner.GetSpeed() < 0);
		Scenes.Run(1);
		Assert.True(spawner.GetSpeed() >= speed);
	}

	[Fact]
	public void L4_AGemScoresAndFliesToTheMeterAndADroppedHeartGivesALife()
	{
		Lion.GameManager manager = LionGame();
		Vector3 lion = manager.player.transform.position;
		GemPickup gem = Spawn<GemPickup>(Crab().parent.Find("Gem"), lion + new Vector3(100, 0));
		Scenes.Run(0.1f);
		Assert.Equal(1, manager.player.GetComponent<PlayerScore>().GetScore());
		Assert.True(Playing("gem"));
		Scenes.Run(0.5f);
		Assert.False(gem.gameObject.activeSelf);
		PlayerHealth health = manager.player.GetComponent<PlayerHealth>();
		health.lives = 2;
		DroppedHeart heart = Spawn<DroppedHeart>(Scenes.prefabs.Find("Heart"), lion + new Vector3(800, 200));
		Scenes.Run(3);
		Assert.Equal(3, health.lives);
		Assert.False(heart.gameObject.activeSelf);
	}

	// How many of the named things 400 spawns of the pattern bring.
	static int Spawned(string pattern, string name)
	{
		for (int i = 0; i < 400; i++)
		{
			Spawner.instance.SpawnPattern(pattern);
		}
		return Object.FindObjectsOfType<Transform>().Count(t => t.name == name && t.gameObject.activeInHierarchy);
	}

	[Fact]
	public void RandomChoices_GemsThreeInFourCollectiblesByRunningTimeStalactitesOneInFour()
	{
		Lion.GameManager manager = LionGame(0.1f);
		Assert.InRange(Spawned("Early1", "Gem"), 540, 660);
		Assert.InRange(Spawned("Pattern1", "Heart"), 60, 140);
		manager.runningTime = 100;
		Assert.InRange(Spawned("Pattern1", "Heart"), 100 + 150, 100 + 250);
		Assert.InRange(Spawned("Pattern2", "Stalactite"), 60, 140);
	}

	[Fact]
	public void L5_TrophiesGiveABigRoarThenAPlatformAShieldASecondChanceAndACostumeHead()
	{
		Lion.GameManager manager = LionGame(3.2f, trophies: true);
		PlayerRoar roar = manager.player.GetComponent<PlayerRoar>();
		Assert.True(roar.IsBigRoarActive());
		Assert.True(manager.IsSecondChanceActive());
		Scenes.Run(5);
		Assert.False(roar.IsBigRoarActive());
		Assert.Contains(Object.FindObjectsOfType<Entity>(), e => e.name == "AfterRoarPlatform");
		Assert.Equal("adventure_head", roar.head.sprite.name);
		RoseShield shield = Object.FindObjectOfType<RoseShield>();
		Enemy crab = Spawn<Enemy>(Crab(), shield.transform.position + new Vector3(250, 0));
		Scenes.Run(0.05f);
		Assert.True(crab.IsDying());
		Assert.Equal(3, manager.player.GetComponent<PlayerHealth>().lives);
		Scenes.Run(1);
		Assert.False(shield.gameObject.activeSelf);
	}

	[Fact]
	public void L6_LosingPlaysTheFailSoundShowsTheMenuAndKeepsTheBestAchievement()
	{
		Lion.GameManager manager = LionGame();
		manager.player.GetComponent<PlayerScore>().AddScore(30);
		manager.player.GetComponent<PlayerHealth>().TakeDamage(3);
		Scenes.Run(0.4f);
		Assert.True(Playing("fail"));
		Assert.True(manager.IsPaused());
		Assert.True(manager.menu.activeSelf);
		Assert.Equal(40, PlayerPrefs.GetInt(AchievementController.LION_ACHIEV_ID));
		AchievementController.CalculateProgressAndReport(AchievementController.LION_ACHIEV_ID, 10, AchievementController.LION_VALUES);
		Assert.Equal(40, PlayerPrefs.GetInt(AchievementController.LION_ACHIEV_ID));
	}

	[Fact]
	public void L6_TheSecondChanceJumpsToAPlatformAheadCountsDownAndRunsOn()
	{
		Lion.GameManager manager = LionGame();
		manager.ActivateSecondChance();
		manager.player.GetComponent<PlayerHealth>().TakeDamage(3);
		for (int frame = 0; frame < 300 && !manager.IsPaused(); frame++)
		{
			Scenes.Run(Scenes.FrameTime);
		}
		Assert.Equal("3", manager.countdownText.GetComponent<TMPro.TMP_Text>().text);
		Assert.True(manager.player.isGrounded);
		Assert.False(manager.menu.activeSelf);
		Assert.Equal(3, manager.player.GetComponent<PlayerHealth>().lives);
		Scenes.Run(3.1f);
		Assert.False(manager.IsPaused());
		Assert.True(Spawner.instance.GetSpeed() > 0);
	}

	[Fact]
	public void L7_CameraFollowsAndZoomsOutInTheAirSceneryScrollsFollowsAndCloudsLeave()
	{
		Lion.GameManager manager = LionGame();
		Touch(-500);
		Scenes.Run(0.4f);
		Assert.True(Camera.main.transform.position.y > 0);
		Assert.True(Camera.main.orthographicSize > 768);
		LionFollower palms = Object.FindObjectOfType<LionFollower>();
		Assert.Equal(-300 + manager.player.transform.position.y * 0.5f, palms.transform.position.y, 1);
		Cloud cloud = Object.FindObjectOfType<Cloud>();
		cloud.transform.position = new Vector3(-1500, 0);
		Transform sky = Object.FindObjectOfType<BackgroundScroller>().backgrounds[0].transform;
		sky.localPosition = new Vector3(-2047, 0);
		Scenes.Run(0.3f);
		Assert.False(cloud.gameObject.activeSelf);
		Assert.True(sky.localPosition.x > 0);
	}

	[Fact]
	public void L8_AnEnemyShotFliesItsWayTurnedToItAndIsGoneOnTheGroundOrOffTheMap()
	{
		LionGame();
		Lion.Bullet shot = Spawn<Lion.Bullet>(Scenes.prefabs.Find("EnemyShot"), new Vector3(0, 500));
		shot.SetDirection(new Vector2(-1, 0));
		shot.SetSpeed(900);
		Assert.Equal(270, shot.transform.localRotation.eulerAngles.z, 1);
		Scenes.Run(0.1f);
		Assert.True(shot.transform.position.x < -90 - 60);
		Scenes.Run(2);
		Assert.False(shot.gameObject.activeSelf);
		shot = Spawn<Lion.Bullet>(Scenes.prefabs.Find("EnemyShot"), new Vector3(0, 500));
		shot.SetDirection(new Vector2(0, -1));
		shot.SetSpeed(900);
		Scenes.Run(1);
		Assert.False(shot.gameObject.activeSelf);
		Assert.True(shot.transform.position.y > -168);
	}

	[Fact]
	public void P1_CountdownThenThreeTutorialStepsTheFirstUntilThePlayerMoves()
	{
		Scenes.Laser();
		Scenes.Run(2.9f);
		Assert.True(Laser.GameManager.instance.IsPaused());
		Scenes.Run(3.2f);
		TutorialController tutorial = Laser.GameManager.instance.tutorial;
		Assert.Equal(0, tutorial.currentStep);
		Touch(-300, -600);
		Assert.Equal(1, tutorial.currentStep);
		Assert.True(tutorial.stepUIs[1].activeSelf && !tutorial.stepUIs[0].activeSelf);
		Scenes.Run(3.1f);
		Assert.Equal(2, tutorial.currentStep);
		Scenes.Run(5.1f);
		Assert.False(Laser.GameManager.instance.TutorialActive());
	}

	[Fact]
	public void P2_ATouchMovesThePlayerAndFiresAtTheWeaponsRate()
	{
		Laser.PlayerInput player = LaserGame().player;
		Touch(-300, -600);
		Assert.Equal(-300, player.transform.position.x, 1);
		Touch(200, -600);
		Assert.Equal(200, player.transform.position.x, 1);
		Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "Laser");
		Assert.Equal("laser_player_default_shoot", player.GetComponent<GAF.Core.GAFBakedMovieClip>().sequence);
	}

	[Fact]
	public void Weapon_ATimedWeaponFallsBackWhenItRunsOutAndForceFireIgnoresTheRate()
	{
		Laser.PlayerInput player = LaserGame().player;
		int shots = 0;
		Weapon fallback = null;
		Weapon weapon = player.currentWeapon = new Weapon(go => shots++, 2, 1, player.weapon, w => fallback = w);
		Assert.True(weapon.Fire(player.gameObject));
		Assert.False(weapon.Fire(player.gameObject));
		weapon.ForceFire(player.gameObject);
		Assert.Equal(2, shots);
		Scenes.Run(0.55f);
		Assert.True(weapon.Fire(player.gameObject));
		Assert.Null(fallback);
		Scenes.Run(0.5f);
		Assert.Same(player.weapon, fallback);
		player.currentWeapon = new Weapon(player.weapon.fireWeapon, 10, 0.5f);
		Scenes.Run(0.6f);
		Assert.Equal(4, player.currentWeapon.shotsPerSecond);
	}

	[Fact]
	public void P3_TheScoreIsShownAndTheWaveTextRisesFadesAndResets()
	{
		WaveText wave = Scenes.Laser();
		Scenes.Run(3.1f);
		Laser.GameManager.instance.player.GetComponent<PlayerScore>().AddScore(5);
		wave.SetWaveNumber(2);
		wave.gameObject.SetActive(true);
		Scenes.Run(1);
		Assert.Equal("5", Object.FindObjectOfType<UIManager>().enemiesText.text);
		Assert.Equal("Wave: 2", wave.text.text);
		Assert.True(wave.transform.position.y > 240 && wave.text.color.a < 0.6f);
		Scenes.Run(1.1f);
		Assert.False(wave.gameObject.activeSelf);
		Assert.Equal(200, wave.transform.position.y);
		Assert.Equal(1, wave.text.color.a);
	}

	[Fact]
	public void P4_TrophiesGiveAHeartACostumeAnAxeThrowerAndAFloorPlatingForItsTime()
	{
		Laser.GameManager manager = LaserGame(trophies: true);
		Laser.TrophyActivator trophies = manager.GetComponent<Laser.TrophyActivator>();
		PlayerHealth health = manager.player.GetComponent<PlayerHealth>();
		Assert.True(trophies.extraHeart.activeSelf);
		Assert.Equal(4, health.maxLives);
		Assert.Equal(4, health.lives);
		Assert.Equal("laser_player_stevonnie_idle", manager.player.GetComponent<GAF.Core.GAFBakedMovieClip>().sequence);
		trophies.UseTrophy2();
		trophies.UseTrophy3();
		Assert.True(trophies.axeThrower.activeSelf);
		Scenes.Run(9.9f);
		Assert.True(trophies.floorPlating.activeSelf);
		Scenes.Run(0.2f);
		Assert.False(trophies.floorPlating.activeSelf);
	}

	[Fact]
	public void PlayerHealth_DamageInvincibilityMostLivesAndLosingOnce()
	{
		Laser.GameManager manager = LaserGame();
		PlayerHealth health = manager.player.GetComponent<PlayerHealth>();
		health.AddHealth(5);
		Assert.Equal(3, health.lives);
		health.TakeDamage(1);
		health.TakeDamage(1);
		Assert.Equal(2, health.lives);
		Assert.True(health.IsInvincible());
		Scenes.Run(2.1f);
		Assert.False(health.IsInvincible());
		health.TakeDamage(2);
		Assert.True(manager.IsPaused() && manager.menu.activeSelf);
		manager.Resume(true);
		health.TakeDamage(1);
		Assert.Equal(0, health.lives);
		Assert.False(manager.IsPaused());
	}

	static Basket.PlayerInput BasketGame()
	{
		Scenes.Basket();
		Scenes.Run(0.05f);
		return Basket.GameManager.instance.player;
	}

	[Fact]
	public void B1_GoodThingsStackABadOneKnocksHalfOffAndATapScoresTwoOrMore()
	{
		Basket.PlayerInput catcher = BasketGame();
		BasketScript basket = catcher.basket;
		Scenes.Run(2.3f);
		Assert.Equal(3, basket.GetCapacity());
		Assert.Equal("face_3", catcher.face.GetBakedMovieClip().sequence);
		Scenes.Run(1);
		Assert.Equal(1, basket.GetCapacity());
		Assert.Equal("hurt", catcher.GetComponent<GAF.Core.GAFBakedMovieClip>().sequence);
		Assert.True(Playing("neutral_line"));
		Assert.NotEqual(0, Camera.main.transform.position.y);
		Touch(0, -450);
		Assert.Equal(1, basket.GetCapacity());
		Scenes.Run(2.3f);
		Assert.Equal(2, basket.GetCapacity());
		Touch(0, -450);
		Assert.Equal(0, basket.GetCapacity());
		Assert.Equal(2, catcher.GetComponent<PlayerScore>().GetScore());
		Scenes.Run(1);
		Assert.DoesNotContain(Object.FindObjectsOfType<FallingObject>(), f => f.tag == "Good");
	}

	[Fact]
	public void B2_ALapisShotHomesOnItsTargetClearsTheBadThingsNearAndIsGoneOffTheMap()
	{
		BasketGame();
		FallingObject[] bad = Object.FindObjectsOfType<FallingObject>().Where(f => f.transform.position.x > 500).ToArray();
		Basket.Bullet shot = Spawn<Basket.Bullet>(Scenes.prefabs.Find("Lapis"), new Vector3(0, -300));
		shot.SetTargetPosition(new Vector3(-700, 900));
		shot.SetTargetObject(bad[0].gameObject);
		Scenes.Run(1);
		Assert.All(bad, f => Assert.False(f.gameObject.activeSelf));
		Assert.False(shot.gameObject.activeSelf);
		shot = Spawn<Basket.Bullet>(Scenes.prefabs.Find("Lapis"), new Vector3(0, -300));
		shot.SetTargetPosition(new Vector3(-700, 900));
		Scenes.Run(1);
		Assert.True(shot.gameObject.activeSelf);
		Scenes.Run(1);
		Assert.False(shot.gameObject.activeSelf);
	}

	[Fact]
	public void B3_ATouchElsewhereWalksTheCatcherThereTheStackSwaysAndTheCameraFollowsSoFar()
	{
		Basket.PlayerInput catcher = BasketGame();
		Scenes.Run(1.3f);
		Touch(-900, -600);
		Scenes.Run(0.3f);
		Assert.Equal(-1, catcher.transform.localScale.x);
		Assert.True(catcher.GetSpeed() > 0);
		Assert.True(catcher.basket.transform.Cast<Transform>().First().localPosition.x > 5);
		Scenes.Run(1);
		Assert.Equal(-900, catcher.transform.position.x, 1);
		Assert.Equal(-300, Camera.main.transform.position.x, 1);
	}
}
