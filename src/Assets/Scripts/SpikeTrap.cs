/*
 * Kills the player on contact. With animationObj set it plays a death animation on the player for
 * 0.35 s and then resets the player through PlayerCreator; without it the player is reset at once.
 */
using UnityEngine;
using System.Collections;

public class SpikeTrap : MonoBehaviour {

	/// <summary>
	/// Static, so it is shared by every trap and only one death animation runs at a time across all
	/// of them.
	/// </summary>
	static bool dying = false;
	public GameObject animationObj;

	GameObject deathObj;

	void OnTriggerEnter2D(Collider2D obj){
		if(obj.gameObject.CompareTag(Tags.Player)){
			SoundManager.manager.PlaySound(AudioEvent.Spike);
			obj.GetComponent<TrailMaker>().NewDummyPosition();
			if(animationObj)
				StartCoroutine(DeathAnimation(obj.transform));
			else
				PlayerCreator.manager.ResetPlayer();
		}
	}

	IEnumerator DeathAnimation(Transform player){
		if(dying == true) yield break;
		else dying = true;
		// The animation object is created once per trap and reused.
		if(!deathObj)
			deathObj = Instantiate(animationObj) as GameObject;
		deathObj.SetActive(true);
		for(int i = 0; i < player.childCount; i++)
			player.GetChild(i).gameObject.SetActive(false);
		deathObj.transform.parent = player;
		deathObj.transform.localPosition = Vector3.zero;
		deathObj.GetComponent<tk2dSpriteAnimator>().StopAndResetFrame();
		deathObj.GetComponent<tk2dSpriteAnimator>().Play();
		// Tilts the animation toward the fall: velocity (1,-1) is 45° from down with x>0, giving
		// 45; a negative x flips the sign.
		deathObj.transform.eulerAngles = new Vector3(0, 0, 
			Vector3.Angle(Vector3.down, player.rigidbody2D.velocity) * ((player.rigidbody2D.velocity.x > 0)? 1 : -1));
		player.rigidbody2D.velocity = Vector3.zero;
		player.GetComponent<ForceManager>().applyGravity = false;
		yield return new WaitForSeconds(0.35f);
		for(int i = 0; i < player.childCount; i++)
			player.GetChild(i).gameObject.SetActive(true);
		// Returned to the trap before the reset so it does not stay on the player.
		deathObj.transform.parent = transform;
		player.gameObject.SetActive(true);
		player.GetComponent<ForceManager>().applyGravity = true;
		PlayerCreator.manager.ResetPlayer();
		yield return new WaitForSeconds(0.05f);
		deathObj.SetActive(false);
		dying = false;
	}

	void OnDisable(){                                          // A death cut short leaves no trap waiting on it
		dying = false;
	}
}
