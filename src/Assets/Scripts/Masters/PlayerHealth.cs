/*
 * Lives start at maxLives; a hit while not invincible takes lives and then either starts
 * invincibilityAfterHit seconds of invincibility or, at zero, tells the manager the game is lost.
 * While invincible, each listed material's _FlashAmount toggles every 0.1 s of the manager's time
 * and is left at 0 when the time runs out.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerHealth : MonoBehaviour
{
	public int maxLives = 3;
	public int lives;
	public float invincibilityAfterHit = 2f;
	public List<Material> materials;
	float invincibleTime;
	AbstractGameManager manager;

	void Awake()
	{
		lives = maxLives;
		manager = FindObjectOfType<AbstractGameManager>();
	}

	// Blinks while invincible.
	void Update()
	{
		if (invincibleTime > 0)
		{
			invincibleTime -= manager.deltaTime;
			// E.g. 1.95 s left gives 19, which is odd, so 0; 1.85 gives 18, so 1.
			SetFlash(invincibleTime > 0 && (int)(invincibleTime * 10) % 2 == 0 ? 1 : 0);
		}
	}

	void SetFlash(float amount)
	{
		foreach (Material material in materials)
		{
			material.SetFloat("_FlashAmount", amount);
		}
	}

	public void AddHealth(int amount)
	{
		lives = Mathf.Min(lives + amount, maxLives);
	}

	// At no lives left the game is lost, once.
	public void TakeDamage(int amount)
	{
		if (IsInvincible() || lives <= 0)
		{
			return;
		}
		lives -= amount;
		if (lives <= 0)
		{
			manager.Lost();
		}
		else
		{
			SetInvurnability(invincibilityAfterHit);
		}
	}

	public void SetInvurnability(float seconds)
	{
		invincibleTime = seconds;
	}

	public void DisableInvurnability()
	{
		invincibleTime = 0;
		SetFlash(0);
	}

	public bool IsInvincible()
	{
		return invincibleTime > 0;
	}
}
