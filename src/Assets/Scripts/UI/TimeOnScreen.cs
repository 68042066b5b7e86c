/*
 * Each frame outside the main menu, shows elapsed against optimal level time in whole seconds.
 */
using UnityEngine;

public class TimeOnScreen : MonoBehaviour {
	
	public UILabel label;
	
	void Update () {
		if(SceneControl.manager.MainMenuScene) return;
		
		label.text = (int) TimeManager.manager.GetLevelTime + "s / " + (int) PersistentDataManager.manager.OptimalLevelTime + "s";
	}
}
