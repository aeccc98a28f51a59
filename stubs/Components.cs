// Stand-in for Unity's built-in components (UnityEngine): 2D physics on axis-aligned bounds, camera,
// sprites, materials, canvas groups, particle systems and audio. No rendering and no sound are made.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center, extents;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

		public Vector3 min => center - extents;
		public Vector3 max => center + extents;

		/// <summary>
		/// Ignores z here, unlike Unity's Bounds.Contains, which also tests z.
		/// </summary>
		public bool Contains(Vector3 p) => p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
		internal bool Overlaps(Bounds b) => min.x < b.max.x && b.min.x < max.x && min.y < b.max.y && b.min.y < max.y;
	}

	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		public abstract Bounds bounds { get; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;

		public override Bounds bounds
		{
			// Ignores rotation and parent scale and leaves the offset unscaled here; in Unity the
			// bounds follow the full world transform.
			get { return new Bounds(transform.position + (Vector3)offset, new Vector3(size.x * Math.Abs(transform.localScale.x), size.y * Math.Abs(transform.localScale.y))); }
		}
	}

	public enum RigidbodyType2D { Dynamic, Kinematic }

	public enum RigidbodyInterpolation2D { None }

	public class Rigidbody2D : Component
	{
		public RigidbodyType2D bodyType;
		public RigidbodyInterpolation2D interpolation;

		public Vector2 position
		{
			get { return transform.position; }
			set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
		}
	}

	public struct LayerMask
	{
		int value;

		/// <summary>
		/// Only these built-in names are known here, so a layer added in the project gives -1,
		/// where Unity gives its index.
		/// </summary>
		public static int NameToLayer(string layerName) { return Array.IndexOf(new[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" }, layerName); }
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point, normal;
		public float distance;

		public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D
	{
		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
		{
			return Engine.Colliders().Where(c =>
			{
				Bounds b = c.bounds;
				return (new Vector2(Mathf.Clamp(point.x, b.min.x, b.max.x), Mathf.Clamp(point.y, b.min.y, b.max.y)) - point).magnitude <= radius;
			}).ToArray();
		}

		// The nearest collider on the ray (not those on "Ignore Raycast" by default); from inside one, that one at distance 0.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask = ~4)
		{
			RaycastHit2D nearest = new RaycastHit2D { distance = float.MaxValue };
			direction = direction.normalized;
			foreach (Collider2D c in Engine.Colliders().Where(c => (layerMask >> c.gameObject.layer & 1) != 0))
			{
				Bounds b = c.bounds;
				float[] from = { origin.x, origin.y }, dir = { direction.x, direction.y }, low = { b.min.x, b.min.y }, high = { b.max.x, b.max.y };
				float near = 0, far = distance;
				Vector2 normal = new Vector2();
				for (int axis = 0; axis < 2; axis++)
				{
					if (dir[axis] == 0)
					{
						near = from[axis] < low[axis] || from[axis] > high[axis] ? float.MaxValue : near;
						continue;
					}
					float t0 = (low[axis] - from[axis]) / dir[axis], t1 = (high[axis] - from[axis]) / dir[axis];
					if (Math.Min(t0, t1) > near)
					{
						near = Math.Min(t0, t1);
						normal = axis == 0 ? new Vector2(-Math.Sign(dir[0]), 0) : new Vector2(0, -Math.Sign(dir[1]));
					}
					far = Math.Min(far, Math.Max(t0, t1));
				}
				if (near <= far && near < nearest.distance)
				{
					nearest = new RaycastHit2D { collider = c, point = origin + direction * near, normal = normal, distance = near };
				}
			}
			return nearest;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect => (float)Screen.width / Screen.height;
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// Returns the camera's z and ignores the input z and the camera's rotation; Unity puts
			// the point p.z in front of the camera.
			return transform.position + new Vector3((p.x * 2 / Screen.width - 1) * orthographicSize * aspect, (p.y * 2 / Screen.height - 1) * orthographicSize);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3((d.x / orthographicSize / aspect + 1) * Screen.width / 2, (d.y / orthographicSize + 1) * Screen.height / 2);
		}
	}

	// A blank placeholder for art: only its size in world units.
	public class Sprite : Object
	{
		public Vector2 size;
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		/// <summary>
		/// Centred on the position and unscaled here; Unity's bounds also apply the transform's
		/// scale and the sprite's pivot.
		/// </summary>
		public Bounds bounds => new Bounds(transform.position, sprite ? sprite.size : new Vector2());
	}

	public class Material : Object
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat(string property, float value) => floats[property] = value;
		public float GetFloat(string property) => floats.GetValueOrDefault(property);
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
	}

	public class ParticleSystem : Component
	{
		public bool isPaused { get; private set; }

		public void Pause() => isPaused = true;
		public void Play() => isPaused = false;
	}

	public class AudioClip : Object
	{
		public float length;

		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		float end;

		public bool isPlaying => Time.time < end;
		public void Play() => end = Time.time + (clip ? clip.length : 0);
	}
}
