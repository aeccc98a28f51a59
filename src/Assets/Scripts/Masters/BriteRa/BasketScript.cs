/*
 * Stacks caught falling objects on the basket and cashes them in. Hits at the top go through
 * ObjectHitTop. A "Good" object is parented to the basket and placed on top of the stack, while a
 * "Bad" one knocks off the top half. capacity tracks the stack size and sets the top collider's
 * height. OnTouch scores the stack once it holds two or more items, and Update sways the stacked
 * items every frame.
 */
namespace BriteRa
{
	using System.Collections.Generic;
	using UnityEngine;

	public class BasketScript : MonoBehaviour
	{
		public PlayerInput playerInput;
		public PlayerScore scoreKeeper;
		public BasketTopCollider topColliderObject;
		private BoxCollider2D myCollider;

		private int capacity;

		private List<FallingObject> stackObjects;

		[SerializeField]
		AudioClip[] catchClips;
		[SerializeField]
		AudioClip[] collectClips;
		
		// Use this for initialization
		void Awake ()
		{
			myCollider = GetComponent<BoxCollider2D>();
			stackObjects = new List<FallingObject>();
		}

		public int GetCapacity()
		{
			return capacity;
		}

		public void ObjectHitTop(Collider2D other)
		{
			FallingObject obj = other.GetComponent<FallingObject>();
			if(obj != null)
			{
				obj.Collected();
			}

			if(other.tag == "Good")
			{
				// A Good object already in the stack is ignored, so repeated hits cannot stack it
				// twice.
				if(stackObjects.IndexOf(obj) != -1)
				{
					return;
				}

				SoundManager.PlaySFXSound(catchClips[Random.Range(0, catchClips.Length)]);

				other.transform.SetParent(transform);
				other.transform.SetAsFirstSibling();

				stackObjects.Add(obj);

				Vector3 objPosition = transform.position;
				// A new item sits on the previous top item, at that item's y plus its top offset,
				// with the same x and rotation; the first item starts at the basket's own
				// position.
				if(capacity > 0)
				{
					objPosition.y = stackObjects[capacity - 1].transform.position.y + stackObjects[capacity - 1].GetTopOffset();
					objPosition.x = stackObjects[capacity - 1].transform.position.x;
					other.transform.rotation = stackObjects[capacity - 1].transform.rotation;
				}
				// Subtracting the bottom offset puts the object's bottom, not its pivot, on that
				// line. z steps 0.1 nearer per item, so the fourth item (capacity 3) gets -1.3 and
				// draws over those beneath it.
				objPosition.y += -obj.GetBottomOffset();
				objPosition.z = -1f - (capacity * 0.1f);

				other.transform.position = objPosition;

				// The top collider moves to the new item's top, converted into basket-local space.
				topColliderObject.UpdateColliderOffset(new Vector2(0, transform.InverseTransformPoint(new Vector2(0, objPosition.y + obj.GetTopOffset()) ).y));
				UpdateBasketCollider();

				++capacity;

				playerInput.UpdateFaceAnim();
			}

			if(other.tag == "Bad")
			{
				GameManager.instance.player.GetComponent<PlayerInput>().PlayNeutralLine();

				playerInput.PlayHurtAnimation();
				ObjectPool.RemoveObject(other.gameObject);

				if(stackObjects.Count > 0)
				{
					Camera.main.GetComponent<ScreenShake>().StartShake(new Vector2(1,1), 0.5f, null);

					int stackCount = stackObjects.Count;
					// The top half is lost, rounded up and taken from the end of the list. Five
					// items give Ceil(2.5) = 3 removed and 2 kept, and a lone item is always lost.
					int removeCount = (int)Mathf.Ceil(stackCount / 2f);
					for(int i=1; i<=removeCount; ++i)
					{
						StartCoroutine(stackObjects[stackCount - i].GetComponent<FallingObject>().HitByGreenItem());
						stackObjects.RemoveAt(stackCount - i);
					}
				
					capacity = stackCount - removeCount;

					Vector3 objPosition = transform.position;
					if(capacity > 0)
					{
						objPosition.y = stackObjects[capacity - 1].transform.position.y + stackObjects[capacity - 1].GetTopOffset();
						objPosition.x = stackObjects[capacity - 1].transform.position.x;

						objPosition.z = -1f;

						// The top collider drops to the top of what remains, or to zero when the
						// stack is empty.
						topColliderObject.UpdateColliderOffset(new Vector2(0, transform.InverseTransformPoint(new Vector2(0, objPosition.y) ).y));
						UpdateBasketCollider();
					}
					else
					{
						topColliderObject.UpdateColliderOffset(new Vector2(0, 0 ));
					}
				}
			}
		}

		private void UpdateBasketCollider()
		{
			float minHeight = stackObjects[stackObjects.Count-1].transform.position.y + stackObjects[stackObjects.Count-1].GetTopOffset();
			float maxHeight = stackObjects[0].transform.position.y + stackObjects[0].GetBottomOffset();
		}

		public void OnTouch(TouchInfo info)
		{
			// Cashing in needs at least two items, and the score added equals the item count.
			if(capacity > 1)
			{
				GameManager.instance.player.GetComponent<PlayerInput>().PlayExcitedLine();
				scoreKeeper.AddScore(capacity);
				playerInput.UpdateFaceAnim();

				capacity = 0;
				topColliderObject.UpdateColliderOffset(new Vector2(0, 0 ));

				for(int i=0; i<stackObjects.Count; ++i)
				{
					FallingObject obj = stackObjects[i];
					obj.stopMoving = true;
					obj.GetComponent<Collider2D>().enabled = false;
					obj.transform.parent = null;
					// Each released item flashes out 0.05 seconds after the one below it: 0.4,
					// 0.45, 0.5 and so on.
					obj.StartCoroutine(obj.FlashOut(0.4f + i * 0.05f));
				}

				SoundManager.PlaySFXSound(collectClips[Random.Range(0, collectClips.Length)]);

				playerInput.PlayGetAnimation();

				// A fresh list replaces the old one; the released items run their own flash-outs.
				stackObjects = new List<FallingObject>();

				topColliderObject.UpdateColliderOffset(new Vector2(0, 0 ));
				capacity = 0;
			}
		}
		
		// Update is called once per frame
		void Update ()
		{
			for(int i=0; i<stackObjects.Count; ++i)
			{
				// Each item eases toward an x offset that grows with its stack index and the
				// player's speed, opposite in sign to the parent's x scale. The -localPosition.x
				// term pulls it back, and it tilts 0.1 degrees per unit of offset.
				float moveSpeed = -transform.parent.localScale.x * playerInput.GetSpeed() * 0.05f * (i+1) - stackObjects[i].transform.localPosition.x  ;
				stackObjects[i].transform.Translate(new Vector3(moveSpeed * GameManager.instance.deltaTime,0,0));
				stackObjects[i].transform.rotation = Quaternion.Euler(new Vector3(0,0, -stackObjects[i].transform.localPosition.x * 0.1f));
			}
		}
	}
}
