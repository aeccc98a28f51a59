/*
 * A pooled projectile that moves at 1000 units per second of game time. It steers toward its
 * target object while that object is active and explodes on touching a "Bad" object. It goes back
 * to the pool when it explodes or leaves the map area.
 */
namespace BriteRa
{
	using UnityEngine;

	public class Bullet : MonoBehaviour
	{
		float speed = 1000;
		Vector2 direction;
		float flyTime;
		GameObject targetObject;

		float time;
		// Use this for initialization
		void OnEnable()
		{
			// Per-use state is reset here because pooled bullets are reused.
			time = 0;
			targetObject = null;
		}
		
		public void SetTargetPosition(Vector3 targetPos)
		{
			direction = (targetPos - transform.position);
			direction = direction.normalized;
		}

		public void SetTargetObject(GameObject targetObject)
		{
			this.targetObject = targetObject;
		}

		private void Explode()
		{
			// Every "Bad" collider within radius 100 is hit, not just the one touched.
			Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position,100);
			foreach(Collider2D col in colliders)
			{
				if(col.tag == "Bad")
				{
					col.GetComponent<FallingObject>().HitByLapis();
				}
			}

			ObjectPool.RemoveObject(gameObject);
		}

		void OnTriggerEnter2D(Collider2D other)
		{
			if(other.tag == "Bad")
			{
				Explode();
			}
		}
		
		// Update is called once per frame
		void Update ()
		{
			// If the target is deactivated, the bullet keeps flying in its last direction.
			if(targetObject && targetObject.activeInHierarchy)
			{
				SetTargetPosition(targetObject.transform.position);
			}

			transform.Translate(direction * speed * GameManager.instance.deltaTime);
			if(!GameManager.instance.GetMapSize().IsInsideMap(transform.position, 300))
			{
				ObjectPool.RemoveObject(gameObject);
			}
		}
	}
}
