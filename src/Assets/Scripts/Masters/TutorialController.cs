/*
 * Start finds the manager, shows only the first step's UI and runs the subclass's Init; each frame
 * adds the manager's pausable deltaTime to the total and step timers, then calls DoStep. NextStep
 * resets the step timer and, past the last step, saves 1 under the class's full name and hides the
 * object; CheckTutorial on the manager reads that flag.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class TutorialController : MonoBehaviour
{
	public List<GameObject> stepUIs;
	public int currentStep;
	public float time;
	public float timeThisStep;
	AbstractGameManager manager;

	void Start()
	{
		manager = FindObjectOfType<AbstractGameManager>();
		ShowStepUI();
		Init();
	}

	void Update()
	{
		time += manager.deltaTime;
		timeThisStep += manager.deltaTime;
		DoStep();
	}

	protected abstract void Init();

	protected abstract void DoStep();

	protected virtual void OnTouchAnywhere(TouchInfo info)
	{
	}

	public GameObject GetStepUI()
	{
		return stepUIs[currentStep];
	}

	// Past the last step the tutorial is over, for good.
	public void NextStep()
	{
		currentStep++;
		timeThisStep = 0;
		if (currentStep >= stepUIs.Count)
		{
			PlayerPrefs.SetInt(GetType().FullName, 1);
			gameObject.SetActive(false);
			return;
		}
		ShowStepUI();
	}

	void ShowStepUI()
	{
		for (int i = 0; i < stepUIs.Count; i++)
		{
			stepUIs[i].SetActive(i == currentStep);
		}
	}

	public void SetPaused(bool paused)
	{
		if (paused)
		{
			manager.Pause(false);
		}
		else
		{
			manager.Resume(false);
		}
	}

	public void ProcessTouches()
	{
		foreach (TouchInfo touch in TouchInfo.GetNewTouches())
		{
			OnTouchAnywhere(touch);
		}
	}
}
