/*
 * Confirmation dialog for toggling recording. Show writes a message matching the current state and
 * activates every child, and Hide deactivates them while this object stays active, so its static
 * manager remains usable. Accept stops recording, flips the flag, updates the options label and
 * lets OptionManager persist it; Decline leaves the flag unchanged.
 */
using UnityEngine;

public class RecordConfirmWindow : MonoBehaviour {

	public static RecordConfirmWindow manager;

	public UILabel msgSprite;


	void Awake() {
		manager = this;
		// Hiding the children in Awake makes the dialog start closed.
		Hide ();
	}
	
	public void Accept(){
		// Any running recording is stopped before the flag changes.
		EveryPlayController.manager.StopRec ();
		EveryPlayController.manager.ChangeRecordingState ();
		OptionManager.manager.recordingState.text = EveryPlayController.manager.RecordingEnabled? "Recording is enabled":"Recording is disabled";
		OptionManager.manager.OnToogleAccept ();
		Hide ();
	}

	public void Decline(){
		OptionManager.manager.OnToogleDecline ();
		Hide ();
	}

	public void Show(){
		if (EveryPlayController.manager.RecordingEnabled) {			
			msgSprite.text = "Recording is enabled. Disabling it may affect performance. Do you want to disable it?";
		} else {
			msgSprite.text = "Recording is disabled. Enabling it may affect performance. Do you want to enable it?";	
		}

		for (int j = 0; j < transform.childCount; j++) {
			this.transform.GetChild(j).gameObject.SetActive(true);
		}

	}

	public void Hide(){
		for (int j = 0; j < transform.childCount; j++) {
			this.transform.GetChild(j).gameObject.SetActive(false);
		}
	}
}
