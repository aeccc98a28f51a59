/*
 * Shields the player from enemies. Each enable resets the shield to one life and a 300-unit timer,
 * and it follows its target every frame. The first live enemy it touches is killed and costs that
 * life. A spent shield plays its burst and then deactivates, so it can be enabled again, but a
 * timer that runs out destroys it.
 */
namespace LionBeachRacer
{
	using UnityEngine;
	using System.Collections;
	using System.Collections.Generic;
	using GAF.Core;

	public class RoseShield : MonoBehaviour
	{
		public int lives;
		public float duration;
		public Transform target;

		[SerializeField]
		AudioClip shieldHitSound;
		[SerializeField]
		AudioClip shieldStartClip;

		private void OnEnable()
		{
			lives = 1;
			duration = 300f;

			SoundManager.PlaySFXSound(shieldStartClip);
		}

		void Start () 
		{
			GetComponent<AnimationLayer>().SetDefaultAnimation("lion_bubble_idle");
		}
				
		void Update ()
		{
			// A duration of -1 turns the countdown off, so the shield lasts until it is hit.
			if(duration != -1)
			{
				duration -= GameManager.instance.deltaTime;
				
				if(duration <= 0)
				{
					Destroy(gameObject);
				}
			}

			// A z of -1 keeps the shield drawn in front of its target.
			transform.position = target.position + new Vector3 (0, 0, -1);
		}

		void OnTriggerEnter2D(Collider2D col)
		{
			// While big roar or invincibility is on, contact is ignored and no life is spent.
			if (GameManager.instance.player.GetComponent<PlayerRoar> ().IsBigRoarActive ()) 
			{
				return;
			}

			if (GameManager.instance.player.GetComponent<PlayerHealth> ().IsInvincible ()) 
			{
				return;
			}

			Enemy enemy = col.GetComponent<Enemy>();
			if (enemy && !enemy.IsDying ()) 
			{
				enemy.OnDeath ();

				lives--;

				SoundManager.PlaySFXSound(shieldHitSound);

				if(lives <= 0) 
				{
					GetComponent<AnimationLayer>().Play("lion_bubble_burst");
					StartCoroutine(DestroyAfterAnimation());
				}
			}
		}

		private IEnumerator DestroyAfterAnimation()
		{
			AnimationLayer anim = GetComponent <AnimationLayer>();
			while(anim.IsCurrentAnimationPlaying())
			{
				yield return null;
			}
			this.gameObject.SetActive(false);
		}
	}
}
