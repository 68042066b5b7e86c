/*
 * Logs the local position and object name every frame.
 */
using UnityEngine;

public class PositionLog : MonoBehaviour {

	void Update(){
		Debug.Log(transform.localPosition + " " + name);
	}
}
