/*
 * Shows frames per second on a label from the time between frames.
 */
using UnityEngine;

public class FrameCounter : MonoBehaviour {

	public UILabel fps;

	float fps_now;
	float last_frame;
	float reset;

	void Start () {
		Debug.Log("remember to remove this script/label");
	}
	
	void Update () {
		// For example, a 0.02 s gap gives 50 fps.
		fps_now = 1.0f / (Time.timeSinceLevelLoad - last_frame);
        fps.text = fps_now.ToString("F0")+" fps";  
        last_frame = Time.timeSinceLevelLoad;   
	}
}
