/*
 * Runs the tutorial as a chain of tip windows from TutorialList, each instantiated here, slid in
 * by UIManager.SwapWindows and wired so its accept button calls NextTutorial again; after the last
 * tip, or with no list, Continue starts the level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class TutorialScript : MonoBehaviour {
	
	public static TutorialScript manager;
	private int currentTutorialTip = 0;
	private TutorialTip currentTip = null;
	private GameObject lastTutorialObject = null;
	
	void Awake(){
		manager = this;
	}
	
	public void ShowTutorials() {
		currentTutorialTip = 0;
		if(TutorialList.manager.tutorials != null)
			NextTutorial();
		else
			StartCoroutine(Continue());
	}
	
	public void NextTutorial() {
		Transform fromWindow = lastTutorialObject ? lastTutorialObject.transform : null;
		if(currentTutorialTip < TutorialList.manager.tutorials.Count) {
			// A click during a swap is ignored without advancing, since SwapWindows would not
			// start.
			if(UIManager.manager.GetLockStatus) return;
			lastTutorialObject = Instantiate(TutorialList.manager.tutorials[currentTutorialTip].gameObject, new Vector3(0, 1250, 0), Quaternion.identity ) as GameObject;
			lastTutorialObject.transform.parent = transform;
			lastTutorialObject.transform.localScale = Vector3.one;
			lastTutorialObject.transform.localPosition = Vector3.zero;
			currentTip = lastTutorialObject.GetComponent<TutorialTip>();
			currentTip.accept.onClick.Add( new EventDelegate(this, "NextTutorial"));
			currentTutorialTip++;
			StartCoroutine(UIManager.manager.SwapWindows(fromWindow, lastTutorialObject.transform));
		}
		else StartCoroutine(Continue());
	}
	
	public IEnumerator Continue() {
		while(UIManager.manager.locked) yield return new WaitForEndOfFrame();
		if(lastTutorialObject) {
			// Must come before SetActive, which slides out whatever lastWindowRef holds, so that
			// the last tip leaves the screen.
			UIManager.manager.SetLastWindowReff(lastTutorialObject.transform);
		}
		UIManager.manager.SetActive(Window.GameScreen);
		PlayerCreator.manager.RestartLevel();
	}
}
