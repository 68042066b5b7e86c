/*
 * Holds the pause flag and a level timer that only advances while counting is on and the game is
 * unpaused. Pausing and resuming also switch the active UI window. Other scripts reach it through
 * manager, set in Awake.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour 
{
	public static TimeManager manager;

	public float GetLevelTime{ get { return cLevelTime; } }
	public bool GamePaused { get { return pause; } }
	/// <summary>
	/// Returns 0 while paused, so Update adds no time.
	/// </summary>
	public float TimeScale { get { return pause ? 0 : 1; } }

	private float cLevelTime;
	private bool recordTime;
	private bool pause;

	void Awake () 
	{
		manager = this;
	}

	void Update()
	{
		if(recordTime)
			cLevelTime += Time.deltaTime * TimeScale;
	}

	public void PauseGame()
	{
		pause = true;
		UIManager.manager.SetActive(Window.PauseMenu);
	}

	public void ResumeGame()
	{
		pause = false;
		UIManager.manager.SetActive(Window.GameScreen);
	}

	public void StartCounter()
	{
		recordTime = true;
	}

	public void StopCounter()
	{
		recordTime = false;
	}

	public void ResetCounter()
	{
		cLevelTime = 0;
	}
}
