/*
 * Passes each 2D trigger entry on this object's box collider to the linked BasketScript through
 * ObjectHitTop, and lets callers shift that collider's offset.
 */
namespace BriteRa
{
	using UnityEngine;

	public class BasketTopCollider : MonoBehaviour
	{
		public BasketScript basketScript;
		private BoxCollider2D boxCollider;
		// Use this for initialization
		void Awake ()
		{
			boxCollider = GetComponent<BoxCollider2D>();
		}
		
		void OnTriggerEnter2D(Collider2D other) 
		{
			basketScript.ObjectHitTop(other);
		}

		public void UpdateColliderOffset(Vector2 offset)
		{
			boxCollider.offset = offset;
		}

	}
}
