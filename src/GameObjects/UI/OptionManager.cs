/*
 * Backs the options window. It binds the back and reset buttons, copies slider values into
 * SoundManager and saves sound settings on leaving. It also mediates the recording toggle between
 * RecordConfirmWindow and EveryPlayController: accepting persists the already-flipped flag and
 * refreshes the share button, and declining only refreshes.
 */
using UnityEngine;

public class OptionManager : MonoBehaviour
{
    public static OptionManager manager;

    public UILabel recordingState;

    public UISlider musicSlider;
    public UISlider fxSlider;

    public UIButton resetGame;
    public UIButton backOneWindow;

    void Awake()
    {
        manager = this;
    }

    void Start() {

        backOneWindow.onClick.Add(new EventDelegate(this, "BackOneWindow"));
        resetGame.onClick.Add(new EventDelegate(PersistentDataManager.manager, "ResetGame"));
		recordingState.text = EveryPlayController.manager.RecordingEnabled ? "Recording is enabled" : "Recording is disabled";
		EveryPlayController.manager.OnToogle ();
	}

    public void MusicVolumeIsChanged()
    {
        // Music volume is followed by UpdateBackGroundMusic, while fx volume is only stored on
        // SoundManager.
        SoundManager.manager.musicVolume = musicSlider.value;
        SoundManager.manager.UpdateBackGroundMusic();
    }

    public void FxVolumeIsChanged()
    {
        SoundManager.manager.fxVolume = fxSlider.value;
    }

    public void BackOneWindow()
    {
        PersistentDataManager.manager.SaveSounds();
        UIManager.manager.BackOneWindow();
    }

    public void SetFxVolume(float value)
    {
        fxSlider.value = value;
    }

    public void SetMusicVolume(float value)
    {
        musicSlider.value = value;
    }

    /// <summary>
    /// Toggles the enabled state of the components themselves rather than deactivating their
    /// GameObjects.
    /// </summary>
    public void ChangeState(bool newState) {
        backOneWindow.enabled = newState;
        resetGame.enabled = newState;
        musicSlider.enabled = newState;
        fxSlider.enabled = newState;
        
    }

	public void ShowRecordToogle(){
		RecordConfirmWindow.manager.Show ();
	}

	public void OnToogleAccept(){
		// RecordConfirmWindow.Accept flips the flag before calling this, so the value saved is the
		// new state; PlayerPrefs.Save writes it out at once.
		PlayerPrefs.SetInt (PlayerPrefsTags.recordKey, EveryPlayController.manager.RecordingEnabled? 1: 0);
		PlayerPrefs.Save ();
		EveryPlayController.manager.OnToogle ();
	}

	public void OnToogleDecline(){
		EveryPlayController.manager.OnToogle ();
	}

	/// <summary>
	/// Called from EveryPlayController.Start, after its Awake has loaded the flag.
	/// </summary>
	public void CallBackLoadInitialState(){
		recordingState.text = EveryPlayController.manager.RecordingEnabled ? "Recording is enabled" : "Recording is disabled";
	}
}
