/*
 * On start, caps the frame rate and keeps the screen awake.
 */
using UnityEngine;

public class LockFrameRate : MonoBehaviour {

	public int targetFrameRate = 30;

	void Start(){
		Application.targetFrameRate = targetFrameRate;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
}
