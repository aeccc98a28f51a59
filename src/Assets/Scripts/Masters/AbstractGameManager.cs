/*
 * Base for each game's manager: a paused flag zeroes deltaTime, so anything timed on it freezes
 * while Time.deltaTime runs on, and pausing can show or hide the menu. InitCountdown pauses
 * without the menu and resumes when the countdown ends; Lost pauses with the menu and then runs
 * the achievement hook that subclasses override.
 */
using UnityEngine;

public abstract class AbstractGameManager : MonoBehaviour
{
	public CountdownText countdownText;
	public TutorialController tutorial;
	public GameObject menu;
	bool paused;

	public float deltaTime { get { return paused ? 0 : Time.deltaTime; } }

	public bool IsPaused()
	{
		return paused;
	}

	public void Pause(bool showMenu)
	{
		paused = true;
		if (showMenu && menu)
		{
			menu.SetActive(true);
		}
	}

	public void Resume(bool hideMenu)
	{
		paused = false;
		if (hideMenu && menu)
		{
			menu.SetActive(false);
		}
	}

	public MapSize GetMapSize()
	{
		Camera cam = Camera.main;
		// Half the view in world units: orthographicSize 5 at aspect 4:3 gives 6.67 by 5, so a
		// camera at the origin yields min (-6.67,-5) and max (6.67,5).
		Vector2 half = new Vector2(cam.orthographicSize * cam.aspect, cam.orthographicSize);
		Vector2 centre = cam.transform.position;
		return new MapSize(centre - half, centre + half);
	}

	public void SetOrientation(ScreenOrientation orientation)
	{
		Screen.orientation = orientation;
	}

	public void InitCountdown()
	{
		Pause(false);
		countdownText.countDownOver += CountdownOver;
		countdownText.StartCountdown();
	}

	protected virtual void CountdownOver()
	{
		// Unsubscribing stops a later countdown from firing this twice.
		countdownText.countDownOver -= CountdownOver;
		Resume(false);
	}

	// The tutorial runs until it has been finished once.
	public void CheckTutorial()
	{
		if (tutorial && PlayerPrefs.GetInt(tutorial.GetType().FullName) == 1)
		{
			tutorial.gameObject.SetActive(false);
		}
	}

	public bool TutorialActive()
	{
		return tutorial && tutorial.gameObject.activeInHierarchy;
	}

	public void ActivateTrophies()
	{
		AbstractTrophyActivator trophies = GetComponent<AbstractTrophyActivator>();
		if (trophies)
		{
			trophies.ActivateTrophies();
		}
	}

	public virtual void ContinueAfterAd()
	{
		Resume(false);
	}

	public virtual void DoAchievementCalls()
	{
	}

	public virtual void Lost()
	{
		Pause(true);
		DoAchievementCalls();
	}
}
