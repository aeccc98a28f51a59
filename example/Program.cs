// The start: plays one game from its scene, frame by frame, touching the screen as a player would,
// and prints what happens, read off the game's own objects.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using Object = UnityEngine.Object;
using BriteRa;
using LaserLightPanic;
using LionBeachRacer;
using Lion = LionBeachRacer;
using Laser = LaserLightPanic;
using Basket = BriteRa;

/// <summary>
/// Runs one game per call. NewGame builds a scene and resets the clock and watch tables. Watch
/// registers readings. Play steps frames, runs the scripted player before each one, and prints each
/// reading that changed.
/// </summary>
static class Program
{
	/// <summary>
	/// Simulated seconds since NewGame. Only Play advances it, by one FrameTime per frame, and
	/// every Say line is stamped with it.
	/// </summary>
	static float time;
	/// <summary>
	/// Readers by label, evaluated after every frame. Registering a label again replaces its
	/// reader.
	/// </summary>
	static Dictionary<string, Func<object>> watches;
	/// <summary>
	/// Last printed text per label, so that only changes get printed.
	/// </summary>
	static Dictionary<string, string> shown;

	/// <summary>
	/// Picks the game from the first argument. No argument, or an unknown one, prints the usage
	/// line and returns 2.
	/// </summary>
	static int Main(string[] args)
	{
		switch (args.FirstOrDefault())
		{
			case "lion": PlayLion(); return 0;
			case "laser": PlayLaser(); return 0;
			case "basket": PlayBasket(); return 0;
		}
		Console.WriteLine("usage: dotnet run --project example -- lion|laser|basket");
		return 2;
	}

	static void Say(string what)
	{
		// Time right-aligned in six characters with one decimal, so 12.34 prints as "  12.3s".
		Console.WriteLine($"{time,6:0.0}s  {what}");
	}

	static void NewGame(string title, Action build)
	{
		Engine.Clear();
		// Resetting time and both tables here makes the second Lion round start again from 0 s and
		// print every reading afresh.
		time = 0;
		watches = new Dictionary<string, Func<object>>();
		shown = new Dictionary<string, string>();
		Console.WriteLine("== " + title);
		build();
		// Lists the distinct clip names of the sources that are playing; a source with no clip
		// contributes an empty name.
		Watch("sounds", () => string.Join(", ", Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip?.name).Distinct()));
	}

	static void Watch(string label, Func<object> read)
	{
		watches[label] = read;
	}

	// Frames until the time is up or done(); the player acts before each frame; every change is printed.
	static void Play(float seconds, Action player, Func<bool> done = null)
	{
		// A finished game runs no frame, because done is tested before the first frame too. With
		// FrameTime 1/30, Play(1) runs about 30 frames; the float sum of the steps decides the
		// exact count.
		for (float end = time + seconds; time < end && !(done?.Invoke() ?? false); time += Scenes.FrameTime)
		{
			player();
			Engine.Step(Scenes.FrameTime);
			foreach (var watch in watches)
			{
				// Formatting through {0} turns null into an empty string and bools into True or
				// False.
				string value = string.Format("{0}", watch.Value());
				// A label that was never printed gives null, which no string equals. So every
				// reading is printed on the first frame, even an empty one.
				if (shown.GetValueOrDefault(watch.Key) != value)
				{
					Say(watch.Key + ": " + (shown[watch.Key] = value));
				}
			}
		}
	}

	// Rounded to a step, for printing (never "-0").
	static double Near(float value, float step)
	{
		// Math.Round rounds halves to even, so Near(650, 100) goes 6.5 → 6 → 600. Near(-0.02f,
		// 100) would give -0, and adding 0.0 turns it into 0.
		return Math.Round(value / step) * step + 0.0;
	}

	static void TouchScreen(bool right)
	{
		// Raw screen coordinates, not converted through the camera as Scenes.Touch does. x is 1700
		// for the right side and 300 for the left, both at height 768.
		Input.AddTouch(new Vector2(right ? 1700 : 300, 768));
	}

	static void PlayLion()
	{
		// Two rounds of the same scene: the first with no trophies, the second with all five.
		for (int round = 1; round <= 2; round++)
		{
			NewGame(round == 1 ? "Lion Beach Racer, first game: the tutorial" : "Lion Beach Racer, next game: every trophy brought in", Scenes.Lion);
			Lion.GameManager manager = Object.FindObjectOfType<Lion.GameManager>();
			Lion.TrophyActivator trophies = manager.GetComponent<Lion.TrophyActivator>();
			// Set after the scene is built and before any frame is stepped.
			trophies.trophy1 = trophies.trophy2 = trophies.trophy3 = trophies.trophy4 = trophies.trophy5 = round == 2;
			PlayerController lion = manager.player;
			PlayerRoar roar = lion.GetComponent<PlayerRoar>();
			Spawner spawner = Object.FindObjectOfType<Spawner>();
			PlayerHealth health = lion.GetComponent<PlayerHealth>();
			Camera camera = Camera.main;
			Watch("countdown", () => manager.countdownText.GetComponent<TMP_Text>().text);
			Watch("paused", () => manager.IsPaused());
			Watch("tutorial", () => manager.TutorialActive() ? "step " + manager.tutorial.currentStep : "off");
			// A negative spawner speed reads as knocked back. Otherwise the speed without
			// knockback is shown rounded to 100. The pattern names show when an Early pattern has
			// been dropped.
			Watch("map", () => (spawner.GetSpeed() < 0 ? "knocked back" : "speed " + (spawner.GetSpeed() == 0 ? 0 : Near(spawner.mapSpeedWithoutKnockback, 100))) + "; patterns " + string.Join(", ", spawner.spawnPatternsNames));
			Watch("lion", () => $"{lion.GetComponent<GAF.Core.GAFBakedMovieClip>().sequence}{(roar.bigRoar.activeSelf ? roar.IsBigRoarActive() ? ", big roar" : ", roar" : "")}, head {roar.head.sprite.name}");
			Watch("lives", () => health.lives + (health.IsInvincible() ? ", invincible" : ""));
			Watch("score", () => lion.GetComponent<PlayerScore>().GetScore());
			// Counts entities other than clouds, grouped by name and sorted. An obstacle with a
			// StalaciteVariation is named by its variant: Stalactite when its first stalactite
			// object is active, Rock otherwise.
			Watch("on map", () => string.Join(", ", Object.FindObjectsOfType<Entity>().Where(e => !(e is Cloud)).GroupBy(e => e.GetComponent<StalaciteVariation>() is StalaciteVariation v ? v.stalaciteObjects[0].activeSelf ? "Stalactite" : "Rock" : e.name).OrderBy(g => g.Key).Select(g => g.Count() + " " + g.Key)));
			Watch("trophies", () => $"rose shield {trophies.roseShield.gameObject.activeSelf}, second chance {manager.IsSecondChanceActive()}");
			Watch("menu", () => manager.menu.activeSelf + ", achievement " + PlayerPrefs.GetInt(AchievementController.LION_ACHIEV_ID) + "%");
			Watch("enemy shot", () => string.Join(", ", Object.FindObjectsOfType<Lion.Bullet>().Select(b => "flying, turned " + b.transform.localRotation.eulerAngles.z)));

			// All start at zero, so the first status line and the first roar or jump can come on
			// the first free frame.
			float nextRoar = 0, nextJump = 0, nextTutorialTouch = 0, nextStatus = 0;
			// -1 matches no step, so the first touch at step 1 is the slip.
			int tutorialStep = -1;
			bool shotFired = false;
			// Up to 240 s, ending early once the menu is shown.
			Play(240, () =>
			{
				if (time >= nextStatus)
				{
					nextStatus += 10;
					Say($"camera y {camera.transform.position.y:0}, size {camera.orthographicSize:0}; skies at x {string.Join(", ", Object.FindObjectOfType<BackgroundScroller>().backgrounds.Select(b => b.transform.localPosition.x.ToString("0")))}; palms at y {Object.FindObjectOfType<LionFollower>().transform.position.y:0}; clouds {Object.FindObjectsOfType<Cloud>().Length}");
				}
				if (manager.TutorialActive())
				{
					// The tutorial waits for a touch: first a slip onto the wrong half, then the right one.
					int step = manager.tutorial.currentStep;
					// Touches only at steps 1 and 3, only while the game is paused for them, and
					// at most once every half second.
					if ((step == 1 || step == 3) && manager.IsPaused() && time >= nextTutorialTouch)
					{
						// If step 1 is still showing half a second after the slip, the repeated
						// touch goes to the left half.
						bool slip = step == 1 && tutorialStep != step;
						Say(slip ? "touch on the right half (the tutorial shows the left)" : "touch on the " + (step == 1 ? "left" : "right") + " half");
						TouchScreen(slip || step == 3);
						tutorialStep = step;
						nextTutorialTouch = time + 0.5f;
					}
					// Nothing else is played while the tutorial runs.
					return;
				}
				if (round == 1 && !shotFired && time >= 40)
				{
					// An enemy shot, as a shooting enemy would fire it.
					Lion.Bullet shot = ObjectPool.SpawnGameObject(Scenes.prefabs.Find("EnemyShot").gameObject).GetComponent<Lion.Bullet>();
					// Starts 900 right of and 500 above the camera, moving down and to the left.
					shot.transform.position = camera.transform.position + new Vector3(900, 500);
					shot.SetDirection(new Vector2(-1, -0.6f));
					shot.SetSpeed(900);
					shotFired = true;
				}
				// Plays well for a while, then lets the enemies come: in the next game until the second chance is used, and again later.
				bool careless = round == 1 ? time >= 50 : time >= 40 && manager.IsSecondChanceActive() || time >= 75;
				// The player also stays idle while the lion is disabled. The scene builds it
				// disabled, and PlayerController disables it when it falls below the map.
				if (manager.IsPaused() || careless || !lion.enabled)
				{
					return;
				}
				// Roars at enemies ahead, jumps over gaps in the ground, and in the first game now and then for fun.
				float ahead = lion.transform.position.x + 150;
				// A gap means that no Ground collider spans the point 150 units ahead of the lion.
				bool gapAhead = !Object.FindObjectsOfType<Entity>().Any(e => e.tag == "Ground" && e.GetComponent<Collider2D>().bounds.min.x < ahead && e.GetComponent<Collider2D>().bounds.max.x > ahead);
				// Counts only enemies that are not dying and are between 100 and 500 units ahead.
				bool enemyAhead = Object.FindObjectsOfType<Enemy>().Any(e => !e.IsDying() && e.transform.position.x - lion.transform.position.x is > 100 and < 500);
				if (enemyAhead && time >= nextRoar)
				{
					// Roaring comes first and waits a second before the next roar. A jump is tried
					// on any frame with no roar.
					TouchScreen(true);
					nextRoar = time + 1;
				}
				else if ((gapAhead || round == 1 && time >= nextJump) && lion.isGrounded)
				{
					TouchScreen(false);
					// Any jump, including one over a gap, puts the next fun jump of the first game
					// 5 s away.
					nextJump = time + 5;
				}
			}, () => manager.menu.activeSelf);
			// One more second after the menu appears, so that the last changes are printed.
			Play(1, () => { });
		}
	}

	static void PlayLaser()
	{
		// Filled by the build action inside NewGame, before the watches below read it.
		WaveText wave = null;
		NewGame("Laser Light Panic: every trophy brought in", () => wave = Scenes.Laser());
		Laser.GameManager manager = Object.FindObjectOfType<Laser.GameManager>();
		Laser.TrophyActivator trophies = manager.GetComponent<Laser.TrophyActivator>();
		trophies.trophy1 = trophies.trophy2 = trophies.trophy3 = trophies.trophy4 = trophies.trophy5 = true;
		Laser.PlayerInput player = manager.player;
		PlayerHealth health = player.GetComponent<PlayerHealth>();
		Watch("countdown", () => manager.countdownText.GetComponent<TMP_Text>().text);
		Watch("paused", () => manager.IsPaused());
		Watch("tutorial", () => manager.TutorialActive() ? "step " + manager.tutorial.currentStep : "off");
		Watch("lives", () => health.lives + " of " + health.maxLives);
		Watch("extra heart", () => trophies.extraHeart.activeSelf);
		Watch("costume", () => player.costumePrefix);
		Watch("weapon", () => player.currentWeapon.shotsPerSecond + " shots/s" + (player.currentWeapon.weaponTimer > 0 ? ", timed" : ""));
		Watch("score shown", () => Object.FindObjectOfType<UIManager>().enemiesText.text);
		// Alpha is rounded to 0.5 and printed with one decimal, so 0.8 goes 1.6 → 2 → 1.0.
		Watch("wave text", () => wave.gameObject.activeSelf ? $"{wave.text.text} at y {Near(wave.transform.position.y, 50)}, alpha {Near(wave.text.color.a, 0.5f):0.0}" : "hidden");
		Watch("axe thrower", () => trophies.axeThrower.activeSelf);
		Watch("floor plating", () => trophies.floorPlating.activeSelf);

		// Tapping and its progress lines start at 4 s.
		float nextTouch = 4, nextSay = 4;
		// Three scripted events, at 14, 16 and 22 s, each fired once and in order.
		Action script = Steps(
			(() => time >= 14, () =>
			{
				Say("wave 1 begins, as a wave spawner would show it");
				wave.SetWaveNumber(1);
				wave.gameObject.SetActive(true);
			}),
			(() => time >= 16, () =>
			{
				Say("a timed weapon picked up (10 shots/s for 2 s), fired at once with ForceFire");
				// Reuses the fire action that PlayerInput.Awake put on the weapon, so the timed
				// weapon still spawns lasers.
				player.currentWeapon = new Weapon(player.currentWeapon.fireWeapon, 10, 2);
				player.currentWeapon.ForceFire(player.gameObject);
			}),
			(() => time >= 22, () =>
			{
				Say("the axe thrower and floor plating buttons pressed");
				trophies.UseTrophy2();
				trophies.UseTrophy3();
			}));
		Play(36, () =>
		{
			if (time >= nextTouch)
			{
				// Taps ten times a second, at changing places: the weapon fires at its own rate.
				Vector3 place = new Vector3(MathF.Round(MathF.Sin(time) * 600), -600);
				// x follows a sine of the time: at 4 s, sin(4) × 600 rounds to -454. y stays at
				// -600 in world units, and Scenes.Touch turns the point into a screen point.
				Scenes.Touch(place);
				nextTouch = time + 0.1f;
				if (time >= nextSay)
				{
					// Counts objects by the name the scene's laser prefab carries.
					int lasers = Object.FindObjectsOfType<Transform>().Count(t => t.name == "Laser");
					Say($"tapping at x {place.x} (the player was at x {player.transform.position.x:0}; {lasers} lasers fired so far)");
					nextSay = time + 1;
				}
			}
			// Runs every frame after any tap, and fires at most one step per frame.
			script();
		});
	}

	static void PlayBasket()
	{
		NewGame("Basket game", Scenes.Basket);
		Basket.PlayerInput catcher = Object.FindObjectOfType<Basket.GameManager>().player;
		BasketScript basket = catcher.basket;
		Watch("in basket", () => basket.GetCapacity());
		Watch("score", () => catcher.GetComponent<PlayerScore>().GetScore());
		Watch("face", () => catcher.face.GetBakedMovieClip().sequence);
		Watch("catcher", () => catcher.GetComponent<GAF.Core.GAFBakedMovieClip>().sequence);
		Watch("walking", () => catcher.GetSpeed() > 0 ? "facing " + (catcher.transform.localScale.x > 0 ? "right" : "left") : "no");
		Watch("catcher x", () => Near(catcher.transform.position.x, 100));
		// The x offsets of the good things in the basket, rounded to 5, show how the stack leans.
		Watch("stack leans", () => string.Join(", ", basket.transform.Cast<Transform>().Where(t => t.tag == "Good").Select(t => Near(t.localPosition.x, 5))));
		Watch("camera x", () => Near(Camera.main.transform.position.x, 50));
		Watch("falling", () => string.Join(", ", Object.FindObjectsOfType<FallingObject>().Where(f => !f.stopMoving).GroupBy(f => f.tag).Select(g => g.Count() + " " + g.Key)));
		Watch("lapis shots", () => Object.FindObjectsOfType<Basket.Bullet>().Length);

		// Steps waits on each condition in turn, so the 7 s touch waits until the basket holds two
		// things. The first step throws if no falling thing lies right of x 500.
		Play(9, Steps(
			(() => time >= 0.5f, () => Lapis(Object.FindObjectsOfType<FallingObject>().First(f => f.transform.position.x > 500).gameObject)),
			(() => time >= 1.5f, () => Lapis(null)),
			(() => time >= 3.4f, () => Tap(new Vector3(-250, -600), "touch to the left of the catcher")),
			(() => time >= 4f, () => Tap(new Vector3(0, -600), "touch back under the falling things")),
			(() => time >= 4.6f, () => Tap(basket.transform.position, "tap on the basket, which holds one thing")),
			(() => basket.GetCapacity() == 2, () => Tap(basket.transform.position, "tap on the basket, which holds two things")),
			(() => time >= 7, () => Tap(new Vector3(-900, -600), "touch far to the left"))));
	}

	// Each step in turn, once its moment has come.
	static Action Steps(params (Func<bool> when, Action act)[] steps)
	{
		// Each call to Steps gets its own counter, captured by the action it returns.
		int next = 0;
		return () =>
		{
			// Only the current step's condition is checked. Once every step has run, the action
			// does nothing.
			if (next < steps.Length && steps[next].when())
			{
				steps[next++].act();
			}
		};
	}

	static void Tap(Vector3 world, string what)
	{
		Say(what);
		Scenes.Touch(world);
	}

	// A lapis shot, as the game's shooter would fire it: at a thing, or at the sky.
	static void Lapis(GameObject target)
	{
		Say(target ? "lapis shot at the bad things on the right" : "lapis shot into the empty sky");
		// Spawned from the Lapis prefab, starting at (0, -300) and aimed at (-700, 900). The
		// target is null for a shot into the sky.
		Basket.Bullet shot = ObjectPool.SpawnGameObject(Scenes.prefabs.Find("Lapis").gameObject).GetComponent<Basket.Bullet>();
		shot.transform.position = new Vector3(0, -300);
		shot.SetTargetPosition(new Vector3(-700, 900));
		shot.SetTargetObject(target);
	}
}
