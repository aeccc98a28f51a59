/*
 * Each frame, touches begun inside the basket's collider go to the basket and any other touch sets
 * the x to walk to; the player steps toward it at walkSpeed, flipping its x scale to face the
 * move, and the body falls back to a looping idle once its clip stops.
 */
namespace BriteRa
{
	using UnityEngine;

	// The catcher: a touch on the basket empties it, a touch elsewhere walks there.
	public class PlayerInput : MonoBehaviour
	{
		public BasketScript basket;
		public AnimationLayer face;
		public float walkSpeed = 800f;
		public AudioClip[] neutralLines;
		public AudioClip[] excitedLines;
		float targetX;
		float speed;

		void Start()
		{
			targetX = transform.position.x;
			GetComponent<AnimationLayer>().SetDefaultAnimation("idle");
			UpdateFaceAnim();
		}

		void Update()
		{
			foreach(TouchInfo touch in TouchInfo.GetNewTouches())
			{
				if(basket.GetComponent<Collider2D>().bounds.Contains(touch.position))
				{
					basket.OnTouch(touch);
				}
				else
				{
					targetX = touch.position.x;
				}
			}

			float distance = targetX - transform.position.x;
			// Capping at the gap stops overshoot: walkSpeed 800 at 0.02 s allows 16, but a gap of
			// 5 gives a step of 5, so speed reads 250.
			float step = Mathf.Min(walkSpeed * GameManager.instance.deltaTime, Mathf.Abs(distance));
			// Paused frames give a speed of 0 instead of a division by zero.
			speed = GameManager.instance.deltaTime > 0 ? step / GameManager.instance.deltaTime : 0;
			if(step > 0)
			{
				transform.localScale = new Vector3(Mathf.Sign(distance), 1, 1);
				transform.Translate(Mathf.Sign(distance) * step, 0, 0);
			}

			AnimationLayer body = GetComponent<AnimationLayer>();
			if(!body.IsCurrentAnimationPlaying())
			{
				body.Play("idle", true);
			}
		}

		public float GetSpeed()
		{
			return speed;
		}

		public void UpdateFaceAnim()
		{
			face.Play("face_" + Mathf.Min(basket.GetCapacity(), 3), true);
		}

		public void PlayHurtAnimation()
		{
			GetComponent<AnimationLayer>().Play("hurt", false, true);
		}

		public void PlayGetAnimation()
		{
			GetComponent<AnimationLayer>().Play("get", false, true);
		}

		public void PlayNeutralLine()
		{
			SoundManager.PlaySFXSound(neutralLines[Random.Range(0, neutralLines.Length)]);
		}

		public void PlayExcitedLine()
		{
			SoundManager.PlaySFXSound(excitedLines[Random.Range(0, excitedLines.Length)]);
		}
	}
}
