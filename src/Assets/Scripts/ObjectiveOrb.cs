/*
 * Adds this orb to SceneControl's toCollect list, which LevelFinish watches until it is empty.
 */
using UnityEngine;

public class ObjectiveOrb : MonoBehaviour {

	void Start(){
		SceneControl.manager.toCollect.Add(this);
	}
}
