// The host's part: each game's scene built in code, as Unity would load it from the scene file
// (objects, components, inspector values, prefabs), with blank placeholder art and sounds.
using System.Collections.Generic;
using System.Reflection;
using GAF.Core;
using TMPro;
using UnityEngine;
using BriteRa;
using LaserLightPanic;
using LionBeachRacer;
using Lion = LionBeachRacer;
using Laser = LaserLightPanic;
using Basket = BriteRa;

/// <summary>
/// Builds each game's scene in code with the helpers below. Every builder calls Manager before
/// making any prefab, because Manager creates the prefab holder.
/// </summary>
public static class Scenes
{
	// The inactive holder of the scene's prefabs.
	public static Transform prefabs;

	/// <summary>
	/// Thirty frames a second. Program's clock and Run both step by it.
	/// </summary>
	public const float FrameTime = 1 / 30f;

	/// <summary>
	/// Steps frames for that long with no input and no printing. Float accumulation can add one
	/// frame.
	/// </summary>
	public static void Run(float seconds)
	{
		for (float t = 0; t < seconds; t += FrameTime)
		{
			Engine.Step(FrameTime);
		}
	}

	// A finger on the screen where the world point is.
	public static void Touch(Vector3 world)
	{
		// Goes through the main camera, unlike Program.TouchScreen, which adds screen coordinates
		// directly.
		Input.AddTouch(Camera.main.WorldToScreenPoint(world));
	}

	/// <summary>
	/// Parents the object before placing it, so x and y are local to the parent, or world
	/// coordinates when there is no parent.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged", int layer = 0)
	{
		GameObject go = new GameObject(name) { tag = tag, layer = layer };
		go.transform.SetParent(parent);
		go.transform.localPosition = new Vector3(x, y);
		return go;
	}

	static GameObject Inactive(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Adds a box collider of that size and trigger flag first, then adds the component T and
	/// returns it.
	/// </summary>
	static T Box<T>(GameObject go, float width, float height, bool trigger) where T : Component, new()
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return go.AddComponent<T>();
	}

	// A serialized private field, as the inspector sets it.
	static void Set(object target, string field, object value)
	{
		// Finds only non-public instance fields visible on the runtime type. For a private field
		// of a base class, or a wrong name, GetField returns null and SetValue then throws.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip(name, 0.5f);
	}

	static Sprite Art(string name, float width = 100, float height = 100)
	{
		return new Sprite { name = name, size = new Vector2(width, height) };
	}

	/// <summary>
	/// Registers each sequence name with its frame count on a baked movie clip, then adds the layer
	/// that plays them. With no sequences the clip stays empty, as for the catcher's face.
	/// </summary>
	static AnimationLayer Animated(GameObject go, params (string name, int frames)[] sequences)
	{
		GAFBakedMovieClip clip = go.AddComponent<GAFBakedMovieClip>();
		foreach (var (name, frames) in sequences)
		{
			clip.sequences[name] = frames;
		}
		return go.AddComponent<AnimationLayer>();
	}

	static Camera MainCamera()
	{
		Camera camera = Make("Main Camera", tag: "MainCamera").AddComponent<Camera>();
		// Orthographic size is half the view height, so the view spans 1536 world units from top
		// to bottom.
		camera.orthographicSize = 768;
		return camera;
	}

	static void Manager(AbstractGameManager manager)
	{
		manager.countdownText = Make("Countdown").AddComponent<CountdownText>();
		// Program reads this TMP_Text for the countdown watch.
		manager.countdownText.gameObject.AddComponent<TMP_Text>();
		// Inactive at first. In the Lion game, Program stops playing when it becomes active.
		manager.menu = Inactive(Make("Menu"));
		// Replaced on every build. Gem and Program find prefabs in it by name.
		prefabs = Inactive(Make("Prefabs")).transform;
	}

	/// <summary>
	/// One child per step, each with an Image child that carries a CanvasGroup.
	/// </summary>
	static void Tutorial<T>(AbstractGameManager manager, int steps) where T : TutorialController, new()
	{
		GameObject go = Make("Tutorial");
		manager.tutorial = go.AddComponent<T>();
		manager.tutorial.stepUIs = new List<GameObject>();
		for (int i = 0; i < steps; i++)
		{
			manager.tutorial.stepUIs.Add(Make("Step" + i, go.transform));
			Make("Image", manager.tutorial.stepUIs[i].transform).AddComponent<CanvasGroup>();
		}
	}

	// Lion Beach Racer: the map runs to the left under the lion, in patterns of ground, enemies and pickups.
	public static void Lion()
	{
		Camera camera = MainCamera();
		CameraFollow follow = camera.gameObject.AddComponent<CameraFollow>();
		Set(follow, "zoomAmount", 300f);
		GameObject managerObject = Make("GameManager");
		Lion.GameManager manager = managerObject.AddComponent<Lion.GameManager>();
		Lion.TrophyActivator trophies = managerObject.AddComponent<Lion.TrophyActivator>();
		Manager(manager);
		manager.failClip = Clip("fail");

		// Starts 500 left of centre, tagged Player, on layer 2.
		GameObject lion = Make("Lion", null, -500, 0, "Player", 2);
		PlayerController player = Box<PlayerController>(lion, 200, 200, false);
		// Built disabled, and Program does not act while it stays disabled.
		player.enabled = false;
		player.jumpClip = Clip("jump");
		player.excitedClips = new[] { Clip("excited") };
		// The same controller is both the camera's tracking target and the manager's player.
		follow.trackingObject = manager.player = player;
		PlayerRoar roar = lion.AddComponent<PlayerRoar>();
		// Inactive big roar area 250 ahead of the lion, with a 400 by 300 trigger.
		roar.bigRoar = Inactive(Make("BigRoar", lion.transform, 250, 0, layer: 2));
		Box<BigRoar>(roar.bigRoar, 400, 300, true);
		roar.head = Make("Head", lion.transform, 80, 60).AddComponent<SpriteRenderer>();
		roar.head.sprite = roar.normalHead = Art("lion_head");
		roar.roarHead = Art("lion_roar_head");
		roar.roarClip = Clip("roar");
		lion.AddComponent<PlayerHealth>().materials = new List<Material> { new Material() };
		lion.AddComponent<PlayerScore>().roarMeterContainer = Make("RoarMeter", camera.transform, -900, 650).transform;
		Animated(lion, ("jump", 10));
		lion.AddComponent<PlayerCostume>().costumes = new List<CostumeData>
		{
			new CostumeData { name = "lion_humanzoo", extraAsset = Art("humanzoo_head") },
			new CostumeData { name = "lion_adventure", extraAsset = Art("adventure_head") },
		};

		GameObject shield = Inactive(Make("RoseShield", layer: 2));
		trophies.roseShield = Box<RoseShield>(shield, 400, 400, true);
		trophies.roseShield.target = lion.transform;
		Set(trophies.roseShield, "shieldStartClip", Clip("shield_start"));
		Set(trophies.roseShield, "shieldHitSound", Clip("shield_hit"));
		Animated(shield, ("lion_bubble_burst", 10));

		// Five steps; the cast hands the Lion tutorial its player.
		Tutorial<Lion.Tutorial>(manager, 5);
		((Lion.Tutorial)manager.tutorial).player = player;

		ParticleClouds clouds = Make("ParticleClouds").AddComponent<ParticleClouds>();
		clouds.systems = new List<ParticleSystem> { clouds.gameObject.AddComponent<ParticleSystem>() };
		Set(manager, "clouds", clouds);

		// Made before any gem, because Gem looks GemParticles up in the prefab holder by name and
		// would fail without it.
		Make("GemParticles", prefabs).AddComponent<ParticleSystem>();
		GameObject heart = Make("Heart", prefabs, tag: "Good", layer: 2);
		Box<DroppedHeart>(heart, 100, 100, true).pickupClip = Clip("heart");
		// The gem prefab, which RandomCollectible also offers alongside the heart.
		GameObject gem = Gem(prefabs, 0, 0);
		// Program finds this prefab by name to fire an enemy shot.
		Box<Lion.Bullet>(Make("EnemyShot", prefabs, tag: "Bad", layer: 2), 50, 50, true);

		Spawner spawner = Make("Spawner").AddComponent<Spawner>();
		spawner.mapYOffset = 268;
		// Base and current map speed 600, with a final speed of 1200.
		spawner.baseMapSpeed = spawner.mapSpeed = 600;
		spawner.finalMapSpeed = 1200;
		// A 6000-wide floor prefab, and a 1500-wide platform renamed AfterRoarPlatform.
		spawner.prefabFloor = Ground(prefabs, 0, 0, 6000);
		spawner.afterRoarPlatform = Ground(prefabs, 0, 0, 1500);
		spawner.afterRoarPlatform.name = "AfterRoarPlatform";
		spawner.cloudPrefab = Make("Cloud", prefabs, layer: 2);
		spawner.cloudPrefab.AddComponent<SpriteRenderer>();
		spawner.cloudPrefab.AddComponent<Cloud>().spriteArray = new[] { Art("cloud", 400, 200) };

		// Pattern positions are from the map's right edge (+800) and the ground line.
		Transform tutorial = Pattern(spawner, "Tutorial");
		Ground(tutorial, 6502, -100, 12500);
		Crab(tutorial, 616);
		Crab(tutorial, 9126);
		// Its name starts with Early, so PatternSpawner drops it once earlyPatternTime has passed.
		Transform early = Pattern(spawner, "Early1");
		Ground(early, 200, -100, 2000);
		Gem(early, 0, 550);
		Gem(early, 300, 550);
		Transform first = Pattern(spawner, "Pattern1");
		Ground(first, 200, -100, 2000);
		Crab(first, 700);
		Gem(first, 300, 550);
		// Chooses between the heart and gem prefabs.
		RandomCollectible collectible = Make("RandomCollectible", first, -200, 1000).AddComponent<RandomCollectible>();
		collectible.prefabs = new List<GameObject> { heart, gem };
		Transform second = Pattern(spawner, "Pattern2");
		Ground(second, 200, -100, 2000);
		Crab(second, 1000);
		// Program names this obstacle Stalactite or Rock, depending on whether its stalactite
		// object is active.
		StalaciteVariation obstacle = Make("Obstacle", second, 400, 400, layer: 2).AddComponent<StalaciteVariation>();
		obstacle.gameObject.AddComponent<Entity>();
		obstacle.stalaciteObjects = new List<GameObject> { Make("Stalactite", obstacle.transform, 0, 700) };
		obstacle.normalObjects = new List<GameObject> { Make("Rock", obstacle.transform, 0, 50) };

		GameObject backgrounds = Make("Backgrounds");
		// Two skies, at x -2000 and 48, whose positions Program prints in its status lines.
		backgrounds.AddComponent<BackgroundScroller>().backgrounds = new List<GameObject> { Make("Sky0", backgrounds.transform, -2000, 0), Make("Sky1", backgrounds.transform, 48, 0) };
		LionFollower palms = Make("Palms", null, 0, -300).AddComponent<LionFollower>();
		palms.target = lion.transform;
		palms.movementEffect = 0.5f;
	}

	static Transform Pattern(Spawner spawner, string name)
	{
		// Created with the first pattern. Each pattern is inactive under the spawner, and its
		// children are the things to spawn.
		spawner.patterns ??= new List<GameObject>();
		spawner.patterns.Add(Inactive(Make(name, spawner.transform)));
		return spawner.patterns[spawner.patterns.Count - 1].transform;
	}

	static GameObject Ground(Transform parent, float x, float y, float width)
	{
		// Tagged Ground, the tag that PlayerController's raycast and Program's gap check look for.
		// The collider is solid and 1000 high.
		GameObject ground = Make("Ground", parent, x, y, "Ground");
		Box<Entity>(ground, width, 1000, false);
		return ground;
	}

	static void Crab(Transform parent, float x)
	{
		// Each crab is tagged Bad on layer 2 at height 475, with a 150 trigger, a death sound, and
		// idle and death sequences.
		GameObject crab = Make("crab", parent, x, 475, "Bad", 2);
		Box<Enemy>(crab, 150, 150, true).onDeathSound = Clip("crab_death");
		Animated(crab, ("crab_idle", 8), ("crab_death", 12));
	}

	static GameObject Gem(Transform parent, float x, float y)
	{
		// Tagged Good, with an 80 trigger, a pickup sound, the GemParticles prefab and a flying
		// behaviour.
		GameObject gem = Make("Gem", parent, x, y, "Good", 2);
		GemPickup pickup = Box<GemPickup>(gem, 80, 80, true);
		Set(pickup, "pickupSound", Clip("gem"));
		Set(pickup, "pickupParticleSystem", prefabs.Find("GemParticles").gameObject);
		gem.AddComponent<CollectibleFlying>();
		return gem;
	}

	// Laser Light Panic: the player at the bottom moves to each touch and fires its weapon.
	public static WaveText Laser()
	{
		MainCamera();
		GameObject managerObject = Make("GameManager");
		Laser.GameManager manager = managerObject.AddComponent<Laser.GameManager>();
		Laser.TrophyActivator trophies = managerObject.AddComponent<Laser.TrophyActivator>();
		Manager(manager);

		GameObject player = Make("Player", null, 0, -600, "Player");
		manager.player = player.AddComponent<Laser.PlayerInput>();
		// The fire action is left null here; PlayerInput.Awake sets it to FireLaser.
		manager.player.weapon = new Weapon(null, 4) { shootClip = Clip("laser") };
		// A plain object in the prefab holder; each laser fired is spawned from it.
		manager.player.laserPrefab = Make("Laser", prefabs);
		player.AddComponent<PlayerHealth>().materials = new List<Material>();
		player.AddComponent<PlayerScore>();
		Animated(player, ("laser_player_default_shoot", 6), ("laser_player_stevonnie_shoot", 6), ("laser_player_armor_shoot", 6));

		trophies.extraHeart = Inactive(Make("ExtraHeart"));
		trophies.axeThrower = Inactive(Make("AxeThrower"));
		// Inactive, 700 below centre, until FloorPlating.StartPowerup turns it on.
		trophies.floorPlating = Inactive(Make("FloorPlating", null, 0, -700));
		trophies.floorPlating.AddComponent<FloorPlating>();
		Tutorial<Laser.Tutorial>(manager, 3);

		Make("UI").AddComponent<UIManager>().enemiesText = Make("EnemiesText").AddComponent<TMP_Text>();
		// Inactive at y 200, and returned so that Program can show the wave itself.
		GameObject wave = Inactive(Make("WaveText", null, 0, 200));
		WaveText waveText = wave.AddComponent<WaveText>();
		waveText.text = wave.AddComponent<TMP_Text>();
		return waveText;
	}

	// The basket game: things fall; the catcher stacks the good ones in its basket and empties it with a tap.
	public static void Basket()
	{
		Camera camera = MainCamera();
		camera.gameObject.AddComponent<ScreenShake>();
		// The follower's settings and its target are private fields, set by reflection.
		CameraFollower follower = camera.gameObject.AddComponent<CameraFollower>();
		Set(follower, "maxMovement", 300f);
		Set(follower, "movementKoefficient", 0.5f);
		Basket.GameManager manager = Make("GameManager").AddComponent<Basket.GameManager>();
		Manager(manager);

		// The catcher sits 550 below centre; its basket sits 100 above it and its face 150 above
		// it.
		GameObject player = Make("Catcher", null, 0, -550, "Player");
		Set(follower, "target", player.transform);
		manager.player = player.AddComponent<Basket.PlayerInput>();
		manager.player.neutralLines = new[] { Clip("neutral_line") };
		manager.player.excitedLines = new[] { Clip("excited_line") };
		Animated(player, ("hurt", 6), ("get", 6));
		manager.player.face = Animated(Make("Face", player.transform, 0, 150));
		GameObject basket = Make("Basket", player.transform, 0, 100);
		// A solid 300 by 100 basket, linked both ways with the catcher and linked to its score.
		BasketScript basketScript = manager.player.basket = Box<BasketScript>(basket, 300, 100, false);
		basketScript.playerInput = manager.player;
		basketScript.scoreKeeper = player.AddComponent<PlayerScore>();
		Set(basketScript, "catchClips", new[] { Clip("catch") });
		Set(basketScript, "collectClips", new[] { Clip("collect") });
		// A 40-high trigger on top of the basket, linked back to the basket script.
		basketScript.topColliderObject = Box<BasketTopCollider>(Make("BasketTop", basket.transform), 300, 40, true);
		basketScript.topColliderObject.basketScript = basketScript;

		// A column of things at x 0, from height 0 up to 1400, with one bad thing among them. Two
		// bad things sit on the right at x 600 and 650; Program's first lapis shot looks for one
		// of these.
		Falling("Good", 0, 0);
		Falling("Good", 0, 250);
		Falling("Good", 0, 500);
		Falling("Bad", 0, 900);
		Falling("Good", 0, 1400);
		Falling("Bad", 600, 300);
		Falling("Bad", 650, 320);
		// The Lapis prefab, which Program finds by name.
		Box<Basket.Bullet>(Make("Lapis", prefabs), 40, 40, true);
	}

	static void Falling(string tag, float x, float y)
	{
		// Named after the tag, such as GoodThing. Program groups falling things by the tag.
		GameObject thing = Make(tag + "Thing", null, x, y, tag);
		Box<FallingObject>(thing, 100, 100, true);
		thing.AddComponent<SpriteRenderer>().sprite = Art(tag, 100, 100);
	}
}
