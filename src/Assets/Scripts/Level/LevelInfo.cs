/*
 * Keeps the current level number and its scene key ("level_" plus the number), and loads scenes by
 * that key. It can restart at level 1, jump to a chosen level, go to the highest unlocked level,
 * or go to the next level after an animated window slide. BeginLevel must run once the scene's
 * managers exist, since it loads the saved score and wires the end-level buttons.
 */
using UnityEngine;
using System.Collections;

public class LevelInfo : MonoBehaviour {

	public static LevelInfo manager;
	public float waitTillSpawn = 1.5f;
	[Range(1, 42)]
	public int currentLevel = 1;

	public LevelScore levelData;
	public string levelKey;

	string lastPLayedLevel;
	static EventDelegate.Callback cb;

	void Awake(){
		// A second instance removes only this component, yet still rebuilds levelKey below.
		if(manager != null){
			Destroy(this);
		}else{
			manager = this;
		}
		levelKey = "level_" + currentLevel;
	}

	public void BeginLevel(){
		PersistentDataManager.manager.GetCurrentLevelScore(levelKey);
		EndLevelWindow.manager.restartGameControl.onClick.Add(new EventDelegate(SceneControl.manager, "RestartLevel"));
		// The main menu button loads without saving the level score.
		EndLevelWindow.manager.mainMenuControl.onClick.Add(new EventDelegate(delegate(){manager.LoadLevel("main_menu", false);}));
	}

	public void LoadNextLevel(Transform me){									// Move Windows Aside and load next level
		// Stopping by name first keeps a single slide running if this is called twice.
		StopCoroutine("BeginLoadingLevel");
		StartCoroutine("BeginLoadingLevel", me);
	}

	public void RestartLevels(){
		currentLevel = 1;
		levelKey = 	"level_1";
		LoadLevel(levelKey, false);
	}
	
	public void LoadHighscoreLevel(int level){
		currentLevel = level;
		levelKey = "level_" + level;
		LoadLevel(levelKey, false);
	}

	public void LoadLevel(string levelKey, bool saveData = true){						// Move to specified level
		if(saveData)
			PersistentDataManager.manager.SaveCurrentLevelScore();
		Application.LoadLevel(levelKey);
	}

	public void LoadFirstLevel(){
		int levelUnlocked = PersistentDataManager.manager.LevelUnlocked;
		// Clamps to the last built scene index: with levelCount 10 and level 12 unlocked, this
		// loads "level_9".
		if(levelUnlocked<=Application.levelCount-1){
			LoadLevel("level_" + levelUnlocked, false);
		} else {
			LoadLevel("level_" + (Application.levelCount-1), false);
		}
	}

	IEnumerator BeginLoadingLevel(Transform obj){								// Animation for loading next level
		float maxDist = Vector3.Distance(obj.localPosition, UIManager.manager.swapPoint.localPosition);  
		// Each frame moves the window 10% of the remaining way and stops within 10 units of the
		// swap point.
		while(Vector3.Distance(obj.localPosition, UIManager.manager.swapPoint.localPosition) > 10){
			obj.localPosition = Vector3.Lerp(obj.localPosition, UIManager.manager.swapPoint.localPosition, 0.1f);
			// The background darkens with progress: starting 200 units away, one step leaves 180,
			// so alpha is 0.1.
			UIManager.manager.darkBackground.alpha = 1-(Vector3.Distance(obj.localPosition, UIManager.manager.swapPoint.localPosition) / maxDist);
			yield return new WaitForEndOfFrame();
		}
		yield return new WaitForSeconds(0.1f);
		// Pre-increment, so finishing level 3 loads "level_4", saving the finished level's score
		// first.
		levelKey = "level_" + ++currentLevel;
		LoadLevel(levelKey, true);
	}
	

}
