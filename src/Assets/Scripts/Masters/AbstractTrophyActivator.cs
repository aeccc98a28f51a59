/*
 * ActivateTrophies runs, in order 1 to 5, the hook of each trophy flag that is set; the hooks are
 * empty here for subclasses to override, and Awake caches the scene's PlayerCostume for them. The
 * three Use hooks are not called from this class.
 */
using UnityEngine;

// The trophies the player brought into this game; each game fills in what they do.
public abstract class AbstractTrophyActivator : MonoBehaviour
{
	public bool trophy1, trophy2, trophy3, trophy4, trophy5;
	protected PlayerCostume playerCostume;

	protected virtual void Awake()
	{
		playerCostume = FindObjectOfType<PlayerCostume>();
	}

	public void ActivateTrophies()
	{
		if (trophy1) ActivateTrophy1();
		if (trophy2) ActivateTrophy2();
		if (trophy3) ActivateTrophy3();
		if (trophy4) ActivateTrophy4();
		if (trophy5) ActivateTrophy5();
	}

	protected virtual void ActivateTrophy1() { }
	protected virtual void ActivateTrophy2() { }
	protected virtual void ActivateTrophy3() { }
	protected virtual void ActivateTrophy4() { }
	protected virtual void ActivateTrophy5() { }

	public virtual void UseTrophy1() { }
	public virtual void UseTrophy2() { }
	public virtual void UseTrophy3() { }
}
