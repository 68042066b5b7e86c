/*
 * Watches SceneControl's toCollect list and opens the end portal once that list is empty, then
 * captures the player who enters it. On capture the player is made kinematic and pulled to the
 * portal's centre at the entry speed, the timer stops, the score is saved and the end-level window
 * is shown. LevelComplete can also be set from outside, and setting it false re-arms the portal
 * trigger.
 */
using UnityEngine;
using System.Collections;

public class LevelFinish : MonoBehaviour {

	public static LevelFinish manager;
	public float timeUntilLevelLoad = 5;
	public ParticleSystem openIndicator;

	/// <summary>
	/// The player's speed on entry, reused each frame as the pull speed toward the portal centre.
	/// </summary>
	float speed;
	bool levelComplete = false;
	bool triggeredEndObj = false;
	/// <summary>
	/// Makes OpenPortal start once per opening, and is cleared while orbs remain.
	/// </summary>
	bool animationPlayed;

	public bool LevelComplete{
		get{return levelComplete;}
		set{ levelComplete = value;
			if(value == false)
				triggeredEndObj = false;
		}
	}
	public bool TriggeredEndPortal{get{return triggeredEndObj;}}

	void Awake(){
		manager = this;
	}

	void Update(){
		if(levelComplete){
			if(!animationPlayed)
				StartCoroutine(OpenPortal());
			if(triggeredEndObj)
				PlayerCreator.manager.player.transform.position = 
					Vector3.MoveTowards(PlayerCreator.manager.player.transform.position, transform.position, speed * Time.deltaTime);
		}else{
			if(SceneControl.manager.toCollect.Count > 0){
				if(openIndicator != null)
					openIndicator.Stop();
				animationPlayed = false;
			}
		}
		// Runs after the branch above, so completion is noticed one frame before the portal opens.
		if(SceneControl.manager.toCollect.Count == 0)
			levelComplete = true;
	}

	void OnTriggerEnter2D(Collider2D obj){
		if(levelComplete && !triggeredEndObj &&	obj.gameObject.CompareTag(Tags.Player)){
			// Speed is read before the body is made kinematic below, because that stops physics
			// from moving it.
			speed = obj.rigidbody2D.velocity.magnitude;
			triggeredEndObj = true;
			SoundManager.manager.PlaySound(AudioEvent.EndPortalEnter);
			obj.rigidbody2D.isKinematic = true;
			TimeManager.manager.StopCounter();
			ShowNextStepInUI();
		}
	}

	void ShowNextStepInUI(){
		try{
			LP_AdsManager.manager.IncreaseFinishedLevelCount();
		}catch(System.NullReferenceException){
			Debug.LogError("Null refference(LevelFinish: 107): AdsManager is not initialized");
		}
		PersistentDataManager.manager.SaveCurrentLevelScore();
		UIManager.manager.SetActive(Window.EndLevel);
		EndLevelWindow.manager.SetLevelInfo();

	}

	IEnumerator OpenPortal(){
		animationPlayed = true;
		if(openIndicator != null)
			openIndicator.Play();
		// Only when the list is empty does the coroutine end here, skipping the open sound.
		if(SceneControl.manager.toCollect.Count == 0){yield break;}
		SoundManager.manager.PlaySound(AudioEvent.EndPortalOpen);
	}
}
