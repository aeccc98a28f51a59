/*
 * Drives the scrolling map. It owns the speed other code reads through GetSpeed and places pattern
 * objects past the map's right edge. It starts a new random pattern whenever the last ground piece
 * has scrolled inside the map. Start lays down ground and five clouds, and StartMoving and
 * StartSpawning must run before Update ramps the speed and spawns. During a knockback the ramp,
 * the running time and the cloud timer all stand still.
 */
namespace LionBeachRacer
{
	using System;
	using System.Linq;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;

	public class Spawner : PatternSpawner
	{
		[HideInInspector]
		public static Spawner instance;

		public float mapYOffset;

		public float baseMapSpeed;
		public float mapSpeed;
		private float knockbackDuration = 1f;
		private float knockbackStrength = 1000f;
		public float mapSpeedWithoutKnockback;
		public float finalMapSpeed;
		public float runningTime;

		private bool moving;
		private bool spawning;
		private float lastFloorSpawn;
		private GameObject lastSpawnedObject;

		private bool knockback;
		private float knockbackTime;
		private float knockbackStartSpeed;

		private float cloudTime;
		private float cloudSpawnTime = 5f;

		public GameObject prefabFloor;
		public GameObject afterRoarPlatform;
		public GameObject cloudPrefab;

		protected override void Awake()
		{
			base.Awake();

			// The first Spawner becomes the instance; any later one only logs every Spawner object
			// it finds.
			if(instance == null)
			{
				instance = this;
			}
			else
			{
				Debug.LogError("Multiple gameobjects with Spawner script");
				IEnumerable<Spawner> spawners = GameObject.FindObjectsOfType<Spawner>();
				foreach(GameObject go in spawners.Select((Spawner e) => e.gameObject))
				{
					Debug.LogWarning(go);
				}
			}
		}

		protected override void Start()
		{
			base.Start();

			runningTime = 0;
			mapSpeedWithoutKnockback = mapSpeed;
			GenerateStartingGround();
			cloudTime = 5;

			// With cloudTime starting at 5, the loop runs at 5, 4, 3, 2 and 1, placing five clouds
			// and leaving cloudTime at 0, so the first timed cloud comes after 5 seconds of
			// running.
			while (cloudTime >= 1f) 
			{
				GameObject go = ObjectPool.SpawnGameObject(cloudPrefab);

				Transform t = go.transform;
				float xMin = 0;
				float xMax = 3f;
				MapSize size = GameManager.instance.GetMapSize();
				t.Translate(new Vector2(UnityEngine.Random.Range(xMin, xMax * size.min.x ), 0));

				cloudTime -= 1;
			}
		}

		public void StartSpawning()
		{
			// Removing the "Tutorial" entry before the first random pattern keeps it out of normal
			// play.
			int tutIndex = spawnPatternsNames.IndexOf("Tutorial");
			if(tutIndex != -1)
			{
				RemovePatterns(tutIndex);
			}

			SpawnRandomPattern();
			spawning = true;
		}

		public void SpawnTutorial()
		{
			SpawnPattern("Tutorial");
		}

		public float GetSpeed()
		{
			// A stopped map reports 0, so callers see no motion.
			return moving ? mapSpeed : 0;
		} 

		public void StopMoving()
		{
			moving = false;
		}
		
		public void StartMoving()
		{
			moving = true;
			// Copying mapSpeed first means DisableKnockback keeps the current speed while clearing
			// knockback.
			knockbackStartSpeed = mapSpeed;
			DisableKnockback();
		}

		public float GetStartGroundY()
		{
			MapSize size = GameManager.instance.GetMapSize();
			return size.min.y + mapYOffset + 285 - 47;
		}

		public void DoKnockback()
		{
			knockback = true;
			knockbackStartSpeed = mapSpeed;
			knockbackTime = 0;
		}

		public void DisableKnockback()
		{
			knockback = false;
			mapSpeed = knockbackStartSpeed;
		}

		public GameObject SpawnAfterRoarPlatform()
		{
			GameObject go = ObjectPool.SpawnGameObject(afterRoarPlatform);
			
			MapSize size = GameManager.instance.GetMapSize();
			// This is measured before SpawnObject, which may record go itself as the last ground.
			float lastPos = Mathf.Max(size.max.x, lastSpawnedObject.transform.position.x) + 1000;

			SpawnObject(go);
			
			// Overwrites the position SpawnObject set: the left edge sits 1000 past the map edge
			// or the last ground, whichever is further right, and the top edge sits 600 below
			// mapYOffset.
			go.transform.position = new Vector2 (lastPos + go.GetComponent<Collider2D>().bounds.extents.x, mapYOffset-go.GetComponent<Collider2D>().bounds.extents.y-600);

			return go;
		}

		protected override void SpawnObject(GameObject obj)
		{
			Entity entity = obj.GetComponent<Entity>();
			if(entity)
			{
				// Pattern coordinates are relative: x is pushed 800 past the map's right edge, and
				// y is raised from the map bottom by mapYOffset.
				obj.transform.position = new Vector3(obj.transform.position.x + GameManager.instance.GetMapSize().max.x + 800
				                                    ,obj.transform.position.y + GameManager.instance.GetMapSize().min.y + mapYOffset);
				entity.OnSpawned();
				
				// Only Ground objects are tracked, because Update measures the last ground piece
				// to decide when the next pattern is due.
				if(obj.tag == "Ground")
				{
					lastSpawnedObject = obj;
				}
			}
			else
			{
				ObjectPool.RemoveObject(obj);
			}
		}

		protected override void Update () 
		{
			if(GameManager.instance.IsPaused() || !moving)
			{
				return;
			}

			base.Update();
			CheckForEarlyPatternRemoval();

			if(!spawning)
			{
				return;
			}

			if(knockback)
			{
				// Speed rises linearly from -1000, with the map running backwards, to the speed
				// before the knockback over one second. From 400, half a second in gives -1000 +
				// 1400 × 0.5 = -300.
				mapSpeed = -knockbackStrength + (knockbackStartSpeed + knockbackStrength) * knockbackTime / knockbackDuration;

				mapSpeedWithoutKnockback = knockbackStartSpeed;

				knockbackTime += GameManager.instance.deltaTime;
				if(knockbackTime >= knockbackDuration)
				{
					knockback = false;
				}

				// Returning here freezes pattern spawning, the speed ramp and both timers until
				// the knockback ends.
				return;
			}

			if(lastSpawnedObject.GetComponent<Collider2D>().bounds.max.x < GameManager.instance.GetMapSize().max.x)
			{
				// The vertical offset random-walks by up to 300 per pattern and stays within 0 to
				// 500.
				mapYOffset += UnityEngine.Random.Range(-300f, 300f);
				mapYOffset = Mathf.Clamp(mapYOffset, 0f, 500f);

				SpawnRandomPattern();
			}

			if(mapSpeed < finalMapSpeed)
			{
				// Speed climbs linearly over 60 seconds of running time: base 400 and final 1000
				// give 700 at 30 seconds. Once mapSpeed reaches finalMapSpeed, this block is
				// skipped.
				mapSpeed = baseMapSpeed + (finalMapSpeed - baseMapSpeed) * runningTime / 60f;
				mapSpeedWithoutKnockback = mapSpeed;
			}

			runningTime += GameManager.instance.deltaTime;
			cloudTime += GameManager.instance.deltaTime;

			if(cloudTime >= cloudSpawnTime)
			{
				ObjectPool.SpawnGameObject(cloudPrefab);
				// Integer Random.Range(2, 5) yields 2, 3 or 4, so the next cloud comes 7 to 9
				// seconds later.
				cloudTime -= cloudSpawnTime + UnityEngine.Random.Range(2, 5);
			}
		}

		private void GenerateStartingGround()
		{
			// The body runs once, with i = 2. It places one floor 100 right of the map's left
			// edge, at mapYOffset minus 100 above the map bottom.
			for(int i = 2; i < 3; i++)
			{
				GameObject go = GameObject.Instantiate(prefabFloor);
				go.transform.position = new Vector3(GameManager.instance.GetMapSize().min.x - 500 + 300 * i
					, GameManager.instance.GetMapSize().min.y + mapYOffset - 100);
			}
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			instance = null;
		}
	}
}
