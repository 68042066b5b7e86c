using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Per-scene level state: objectives to collect, and objects to put back on restart.
/// </summary>
public class SceneControl : MonoBehaviour 
{

	public static SceneControl manager;//singleton
	public List<ObjectiveOrb> toCollect;//list of objects that need to collect to finish the level
	public List<RelativeTransform> relativeObjects;//game objects that needs to pass there start position to the manager
	public  List<ObjectiveOrb> collected;//objects that are already collected
	public bool MainMenuScene
	{
		get
		{
			// The main menu is recognised by the scene name alone.
			return (Application.loadedLevelName.Equals("main_menu"));
		}
	}
	private void Start()
	{

		//if its the main menu we won't need to activate any btn controls
		if(MainMenuScene)
			return;

		//just making sure they are not activate from editor
		EndLevelWindow.manager.controls.gameObject.SetActive(false);
		
		//reset the level
		LevelInfo.manager.BeginLevel();
	}

	/// <summary>
	/// The lists are created in Awake because other objects add to them in their Start.
	/// </summary>
	private void Awake()
	{
		//singleton
		manager=this;
		//new lists
		toCollect=new List<ObjectiveOrb>();//objectives to be collected
		collected=new List<ObjectiveOrb>();//objectives collected currently
		relativeObjects=new List<RelativeTransform>();//game objects that needs to pass there start position to the manager
	}

	/// <summary>
	/// Recording stops before the reset and restarts at the end only when RecordingEnabled is set.
	/// </summary>
	public void RestartLevel()
	{		
		//dont need to show this yet
		EndLevelWindow.manager.controls.gameObject.SetActive(false);

		//stop star sounds
		StarManager.manager.playSounds=false;

		//stop recording video
		EveryPlayController.manager.StopRec();

		//for each relative object lets call its restart
		foreach(RelativeTransform ri in relativeObjects)
		{
			ri.CallRestart();
		}

		//clear collected objectives
		collected.Clear();

		EveryPlayController.manager.HideController();
		TimeManager.manager.StopCounter();
		// Cleared before the player respawns.
		LevelFinish.manager.LevelComplete=false;
		//restart player
		PlayerCreator.manager.RestartLevel();

		//change to game screen and update progress
		UIManager.manager.SetActive(Window.GameScreen, null);
		PersistentDataManager.manager.ResetStrokes();

		//add level reset on count so we can show ads after x times
		LP_AdsManager.manager.IncreaseResetCount();

		//restart recording video
		if(EveryPlayController.manager.RecordingEnabled)
		{
			EveryPlayController.manager.StartRec();
		}
	}

	public void Collect(ObjectiveOrb inst)
	{
		//look to see if this orb is already collected
		if(!collected.Contains(inst))
		{
			// The same orb collected twice is counted once.
			collected.Add(inst);
		}

		//finish e level if all needed items are already collected
		if(collected.Count==toCollect.Count)
		{
			// Only the counts are compared, and the flag is set again on every later call once
			// they match.
			LevelFinish.manager.LevelComplete=true;
		}
	}
}
