/*
 * Controls which menu window is shown: SetActive records the current and previous Window, sets the
 * background and label fade targets, and starts SwapWindows. SwapWindows slides the outgoing
 * window to swapPoint and the incoming one to the centre, then runs callbacks. The locked flag,
 * held for the whole swap, turns SetActive and further swaps into no-ops. lastWindowRef is the
 * transform the next swap slides out.
 */
using UnityEngine;
using System.Collections;

public class UIManager : MonoBehaviour {
	
	public static UIManager manager;
	
	public Window defaultWindow;
	
	public UIWidget background;
	public UIWidget darkBackground;
	public UIWidget[] gameScreenLabels;
	
	private Window currentWindow;
	private Window lastWindow;

	public GameObject menuBackground;
	public GameObject endLevel;
	public GameObject gameScreen;
	public GameObject highScores;
	public GameObject help;
	public GameObject mainMenu;
	public GameObject pauseMenu;
	public GameObject options;
	public GameObject tutorial;
	public Transform swapPoint;
	
	public Camera uiCamera;
	
	/// <summary>
	/// Read by the next SetActive as the window to slide out.
	/// </summary>
	private Transform lastWindowRef;
	
	public bool locked = false;
	/// <summary>
	/// Targets for ToogleBackground: background dimmed to half alpha, and game-screen labels shown.
	/// </summary>
	private bool backgroundToogle = false;
	private bool labelToogle = false;
	
	public Window CurrentWindow {
		get{
			return currentWindow;
		}
	}
	
	public bool GetLockStatus {
		get {
			return locked;
		}
	}
	
	void Awake(){
		manager = this;
	}
	
	void Start(){
		currentWindow = lastWindow = Window.None;
		ConfirmationPanel.manager.Hide();
		HideAll();
		if(!SceneControl.manager.MainMenuScene) {
			menuBackground.SetActive(false);
			SetActive(defaultWindow);
			lastWindowRef = gameScreen.transform;
			// Depth-only clearing keeps the game scene visible behind the UI in levels.
			uiCamera.clearFlags = CameraClearFlags.Depth;
			background.alpha = 1;
			EveryPlayController.manager.StartRec();
		} else {
			StartCoroutine( ShowMainMenu() );
			uiCamera.clearFlags = CameraClearFlags.SolidColor;
		}
	}
	
	void Update(){
		// Escape toggles the quit confirmation, in the main menu only.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(SceneControl.manager.MainMenuScene) {
				if(!QuitConfirm.Showing) {
					QuitConfirm.Show();
				} else {
					QuitConfirm.Hide();
				}
			}
		}
	}
	
	/// <summary>
	/// SetActive swaps lastWindow and currentWindow, so two calls return to the start.
	/// </summary>
	public void BackOneWindow(){
		SetActive(lastWindow);
	}
	
	public void HideHighScore(){
		highScores.SetActive(false);
	}
	
	/// <summary>
	/// Ignored while a swap runs or when the window is already current. lastWindowRef is read as
	/// the outgoing window when each SwapWindows call is built, before SetLastWindowReff at the end
	/// points it at the new one; a Window with no case, such as Help, only updates this state.
	/// </summary>
	public void SetActive(Window window, noParameters toCall = null){
		if(locked) return;
		if(window == currentWindow) return;
		lastWindow = currentWindow;
		currentWindow = window;
		switch(window){
		case Window.EndLevel: 
			backgroundToogle = true;
			labelToogle = false;
			// Started by name so that the named StopCoroutine can cancel a fade still running from
			// an earlier switch.
			StopCoroutine("ToogleBackground");
			StartCoroutine("ToogleBackground");
			StarManager.manager.HideAll();
			// The caller's callback runs first, then the stars are revealed once the end-level
			// window has arrived.
			StartCoroutine(SwapWindows(lastWindowRef, endLevel.transform, new noParameters[]{ toCall, StarManager.manager.ShowStars }));
			Extra.manager.HideExtra();
			break;
		case Window.GameScreen:
			PersistentDataManager.manager.ShowCurrentLevelScore();
			backgroundToogle = false;
			labelToogle = true;
			StopCoroutine("ToogleBackground");
			StartCoroutine("ToogleBackground");
			StartCoroutine(SwapWindows(lastWindowRef, gameScreen.transform, new noParameters[]{ toCall }));
			Extra.manager.HideExtra();
			break;
			
		case Window.HighScores:
			backgroundToogle = true;
			labelToogle = false;
			StopCoroutine("ToogleBackground");
			StartCoroutine("ToogleBackground");
			StartCoroutine(SwapWindows(lastWindowRef, highScores.transform, new noParameters[]{ toCall }));
			Extra.manager.HideExtra();
			break;
			
		case Window.MainMenu: 
			backgroundToogle = false;
			labelToogle = false;
			StopCoroutine("ToogleBackground");
			StartCoroutine("ToogleBackground");
			StartCoroutine(SwapWindows(lastWindowRef, mainMenu.transform, new noParameters[]{ toCall }));
			Extra.manager.ShowExtra();
			break;
			
		case Window.Options:
			backgroundToogle = true;
			labelToogle = false;
			StopCoroutine("ToogleBackground");
			StartCoroutine("ToogleBackground");
			StartCoroutine(SwapWindows(lastWindowRef, options.transform, new noParameters[]{ toCall }));
			Extra.manager.HideExtra();
			break;
			
		case Window.PauseMenu:
			backgroundToogle = true;
			labelToogle = false;
			StopCoroutine("ToogleBackground");
			StartCoroutine("ToogleBackground");
			StartCoroutine(SwapWindows(lastWindowRef, pauseMenu.transform, new noParameters[]{ toCall }));
			Extra.manager.HideExtra();
			break;
		case Window.Tutorial:
			backgroundToogle = true;
			labelToogle = false;
			StopCoroutine("ToogleBackground");
			StartCoroutine("ToogleBackground");
			// Centred at once rather than slid in; TutorialScript swaps its tips itself.
			tutorial.SetActive(true);
			tutorial.transform.localPosition = Vector3.zero;
			TutorialScript.manager.ShowTutorials();
			Extra.manager.HideExtra();
			break;
		}
		SetLastWindowReff();
	}
	
	/// <summary>
	/// Parks every window except highScores at swapPoint, inactive and ready for its first
	/// slide-in.
	/// </summary>
	private void HideAll(){
		endLevel.transform.localPosition = swapPoint.localPosition;
		endLevel.SetActive(false);
		gameScreen.transform.localPosition = swapPoint.localPosition;
		gameScreen.SetActive(false);
		help.transform.localPosition = swapPoint.localPosition;
		help.SetActive(false);
		mainMenu.transform.localPosition = swapPoint.localPosition;
		mainMenu.SetActive(false);
		pauseMenu.transform.localPosition = swapPoint.localPosition;
		pauseMenu.SetActive(false);
		options.transform.localPosition = swapPoint.localPosition;
		options.SetActive(false);
		tutorial.transform.localPosition = swapPoint.localPosition;
		tutorial.SetActive(false);
	}
	
	public void SetLastWindowReff(Transform wnd){
		lastWindowRef = wnd;
	}
	
	private void SetLastWindowReff(){
		switch(currentWindow){
		case Window.EndLevel:
			lastWindowRef = endLevel.transform;
			break;
		case Window.GameScreen:
			lastWindowRef = gameScreen.transform;
			break;
		case Window.Help:
			lastWindowRef = help.transform;
			break;
		case Window.HighScores:
			lastWindowRef = highScores.transform;
			break;
		case Window.MainMenu:
			lastWindowRef = mainMenu.transform;
			break;
		case Window.Options:
			lastWindowRef = options.transform;
			break;
		case Window.PauseMenu:
			lastWindowRef = pauseMenu.transform;
			break;
		case Window.Tutorial:
			lastWindowRef = tutorial.transform;
			break;
		}
	}
	
	/// <summary>
	/// Each frame a window covers 20% (outgoing) or 15% (incoming) of its remaining distance and
	/// stops within 10 units; from 1000 units that takes 21 and 29 frames, so timing depends on
	/// frame rate. A missing window is replaced by a half-second wait.
	/// </summary>
	public IEnumerator SwapWindows(Transform firstWindow, Transform secondWindow, noParameters[] toCall = null){
		if(locked) yield break;
		locked = true;
		if(secondWindow) {
			secondWindow.localPosition = swapPoint.localPosition;
			secondWindow.gameObject.SetActive(true);
		}
		if(firstWindow != null) {
			while(Vector3.Distance(firstWindow.localPosition, swapPoint.localPosition) > 10){
				firstWindow.localPosition = Vector3.Lerp(firstWindow.localPosition, swapPoint.localPosition, 0.2f);
				yield return new WaitForEndOfFrame();
			}
			firstWindow.gameObject.SetActive(false);
		} else yield return new WaitForSeconds(.5f);
		if(secondWindow != null) {
			secondWindow.gameObject.SetActive(true);
			secondWindow.localPosition = swapPoint.localPosition;
			while(Vector3.Distance(secondWindow.localPosition, Vector3.zero) > 10){
				secondWindow.localPosition = Vector3.Lerp(secondWindow.localPosition, Vector3.zero, 0.15f);
				yield return new WaitForEndOfFrame();
			}
		} else yield return new WaitForSeconds(.5f);
		// Callbacks run in order while locked is still true, so a callback that calls SetActive or
		// SwapWindows has no effect.
		if(toCall != null)
		for(int i = 0; i < toCall.Length; i++)
			if(toCall[i] != null)
				toCall[i]();
		locked = false;
	}
	
	/// <summary>
	/// Background alpha moves one unit per second toward 0.5 or 0, and labels two per second toward
	/// their target; labels change only while the background is moving, so if it already sits at
	/// its target they keep their alpha.
	/// </summary>
	IEnumerator ToogleBackground(){
		if(backgroundToogle) {
			while(background.alpha != 0.5f) {
				background.alpha = Mathf.MoveTowards(background.alpha, 0.5f, Time.deltaTime);
				for(int i = 0; i < gameScreenLabels.Length; i++)
					gameScreenLabels[i].alpha = Mathf.MoveTowards(gameScreenLabels[i].alpha, labelToogle ? 1 : 0, Time.deltaTime * 2);
				yield return new WaitForEndOfFrame();
			}
		}
		else {
			while(background.alpha > 0) {
				background.alpha = Mathf.MoveTowards(background.alpha, 0f, Time.deltaTime);
				for(int i = 0; i < gameScreenLabels.Length; i++)
					gameScreenLabels[i].alpha = Mathf.MoveTowards(gameScreenLabels[i].alpha, labelToogle ? 1 : 0, Time.deltaTime * 2);
				yield return new WaitForEndOfFrame();
			}
		}
	}
	
	/// <summary>
	/// Each frame removes 2.5% of the remaining alpha.
	/// </summary>
	IEnumerator FadeOutDarkBackground(){
		while(darkBackground.alpha > 0){
			darkBackground.alpha = Mathf.Lerp(darkBackground.alpha, 0, .025f);
			yield return new WaitForEndOfFrame();
		}
	}
	
	/// <summary>
	/// Alpha follows highScores' progress toward swapPoint: if it started 800 units away and is now
	/// 200 away, alpha is 1 - 200/800 = 0.75.
	/// </summary>
	public IEnumerator FadeInBackground(){
		float maxDist = Vector3.Distance(highScores.transform.localPosition, swapPoint.localPosition);
		while(darkBackground.alpha < 1){
			darkBackground.alpha = 1 - Vector3.Distance(highScores.transform.localPosition, swapPoint.localPosition) / maxDist;
			yield return new WaitForEndOfFrame();
		}
	}
	
	IEnumerator ShowMainMenu(){
		menuBackground.SetActive(true);
		yield return new WaitForSeconds(1);
		SetActive(Window.MainMenu);
		lastWindowRef = mainMenu.transform;
	}
	
	void ThrowAway(GameObject window){
		window.transform.localPosition = Vector3.left * 10000;
	}
	void Center(GameObject window){
		window.SetActive(true);
		window.transform.localPosition = Vector3.zero;
	}
	
	/// <summary>
	/// Slides highScores out with no incoming window while the dark background fades in, then calls
	/// the delegate.
	/// </summary>
	public void LoadCustomLevel(noParameters LoadLevelDel){
		StartCoroutine(FadeInBackground());
		StartCoroutine(manager.SwapWindows(manager.highScores.transform, null, new noParameters[]{ LoadLevelDel }));
	}
	
	/// <summary>
	/// Sets both, so BackOneWindow stays put and SetActive(window) returns at once.
	/// </summary>
	public void SetLastWindow(Window window){
		lastWindow = currentWindow = window;
	}
}
