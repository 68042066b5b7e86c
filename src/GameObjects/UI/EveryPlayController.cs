/*
 * Wraps the Everyplay recording API for the game UI. It holds whether recording is enabled, loaded
 * from PlayerPrefs in Awake, and tracks recording and paused state from Everyplay events. It
 * drives the EveryPlayTooglePopup end menu. Start subscribes the handlers and OnDestroy removes
 * the same ones; Start also refreshes the options label and the share button. StopRec tags the
 * clip with level, time and stars taken from other managers, so EndLevelWindow should have
 * computed its stars before ShowAtEnd runs.
 */
using System;
using UnityEngine;

public class EveryPlayController : MonoBehaviour {

	/// <summary>
	/// Matches the popup's hidden x, so ShowController places the menu off screen before it slides
	/// in.
	/// </summary>
	private const int totalHiddenPos = -600;

	public static EveryPlayController manager;
    public EveryPlayTooglePopup endMenu;

	public bool paused;
	public bool isRecording;

	private bool recordingEnabled;
    public bool RecordingEnabled {
        get { return recordingEnabled; }
        private set { recordingEnabled = value; }
    }
	
	void Awake(){
		manager = this;
		// The setting is stored as 1 or 0; a missing key reads as 0, so recording starts disabled.
		RecordingEnabled = PlayerPrefs.GetInt (PlayerPrefsTags.recordKey, 0).Equals (1);
	}
	
	void Start () {
		HideController ();
		Everyplay.UploadDidStart += UploadStarted;
		Everyplay.UploadDidProgress += UploadProgress;
		Everyplay.UploadDidComplete += UploadComplete;
		Everyplay.RecordingStarted += RecordingStarted;
		Everyplay.RecordingStopped += RecordingStopped;
		OptionManager.manager.CallBackLoadInitialState ();
		OnToogle ();
	}

	void OnDestroy(){
		Everyplay.UploadDidStart -= UploadStarted;
		Everyplay.UploadDidProgress -= UploadProgress;
		Everyplay.UploadDidComplete -= UploadComplete;
		Everyplay.RecordingStarted -= RecordingStarted;
		Everyplay.RecordingStopped -= RecordingStopped;
	}

	void RecordingStarted(){
		isRecording = true;
		// A fresh recording starts unpaused, which keeps the guards in PauseRec and ResumeRec in
		// step.
		paused = false;
	}

	void RecordingStopped(){
		isRecording = false;
	}
	
	void UploadStarted(int video){
		
	}
	
	void UploadProgress(int video, float progress){
		
	}
	
	void UploadComplete(int video){
		
	}
	
	public void Home(){
		Everyplay.Show ();
	}
	
	public void StopRec(){
		Everyplay.StopRecording();
		Everyplay.SetMetadata("level", LevelInfo.manager.currentLevel);
		Everyplay.SetMetadata("time", (int)TimeManager.manager.GetLevelTime);
		Everyplay.SetMetadata("stars", EndLevelWindow.manager.StarsAquired);
	}
	
	public void StartRec(){
		if (RecordingEnabled) {
			Everyplay.StartRecording ();
		}
	}
	
	/// <summary>
	/// The paused flag stops repeated calls from pausing or resuming Everyplay twice.
	/// </summary>
	public void PauseRec(){
		if (paused) {
			return;
		}
		Everyplay.PauseRecording ();
		paused = true;
	}
	
	public void ResumeRec(){
		if (!paused) {
			return;
		}
		Everyplay.ResumeRecording ();
		paused = false;
	}
	
	/// <summary>
	/// When recording is disabled there is nothing to replay, so the confirm window opens to offer
	/// enabling it.
	/// </summary>
	public void PlayLast(){
		if (RecordingEnabled) {
			Everyplay.PlayLastRecording ();
		} else {
			RecordConfirmWindow.manager.Show ();
		}
	}

	public void Share(){
		Everyplay.ShowSharingModal ();
	}

	public void HideController(){
		endMenu.Hide ();
	}

	public void ShowController(){
		// The menu is reset to hidden x and activated before Show, because Unity cannot start the
		// slide coroutine on an inactive object.
		endMenu.transform.localPosition = new Vector3(totalHiddenPos, 0f, 0f);
		endMenu.gameObject.SetActive (true);
		endMenu.Show ();
	}

	public void OnToogle(){
		if (RecordingEnabled) {
			endMenu.shareControl.isEnabled = true;
		} else {
			endMenu.shareControl.isEnabled = false;
		}
	}

	public void ShowAtEnd(){
		StopRec ();
		ShowController ();
	}

	/// <summary>
	/// This flips only the in-memory flag; OptionManager.OnToogleAccept writes it to PlayerPrefs.
	/// </summary>
	public void ChangeRecordingState(){
		RecordingEnabled = !RecordingEnabled;
	}
}
