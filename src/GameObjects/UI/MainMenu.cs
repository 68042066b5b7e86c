/*
 * Handles the main-menu buttons. High scores and options first record MainMenu as the window to
 * return to. Quit exits the application. Play hides the extras panel and runs a coroutine that
 * slides the menu toward the swap point while fading in the background. It then waits 0.1s, loads
 * the first level and deactivates the menu.
 */
using System.Collections;
using UnityEngine;

public class MainMenu : MonoBehaviour {

	public UIWidget darkBackground;

	void Start () {
		if(SceneControl.manager.MainMenuScene){
		}
	}

	public void HighScores(){
		UIManager.manager.SetLastWindow (Window.MainMenu);
		UIManager.manager.SetActive (Window.HighScores, null);
	}
	
	public void Options() {
		UIManager.manager.SetLastWindow (Window.MainMenu);
		UIManager.manager.SetActive  (Window.Options, null);
	}

	public void Play(){
		Extra.manager.HideExtra ();
		StartCoroutine( BeginLoadingLevel() );
	}

	private IEnumerator BeginLoadingLevel(){
		// The gap is measured before moving, so the background alpha reflects the fraction of the
		// slide already done.
		float maxDist = Vector3.Distance( transform.localPosition, UIManager.manager.swapPoint.localPosition ); 

		EveryPlayController.manager.HideController ();

		while( Vector3.Distance( transform.localPosition, UIManager.manager.swapPoint.localPosition ) > 10f ){
			transform.localPosition = Vector3.Lerp( transform.localPosition, UIManager.manager.swapPoint.localPosition, 0.1f );
			darkBackground.alpha = 1f - (Vector3.Distance( transform.localPosition, UIManager.manager.swapPoint.localPosition )/maxDist);
			yield return new WaitForEndOfFrame();
		}

		yield return new WaitForSeconds (0.1f);

		LevelInfo.manager.LoadFirstLevel ();
		// Deactivating the object stops its coroutines, so this has to be the last step.
		transform.gameObject.SetActive( false );
	}

	public void Quit(){
		Application.Quit();
	}
}
