using UnityEngine;
using System.Collections;

/// <summary>
/// Spawns the player after LevelInfo's waitTillSpawn, counted in TimeManager-scaled time, and plays
/// the start point animation.
/// </summary>
public class PlayerCreator : MonoBehaviour {
	
	public static PlayerCreator manager;//singleton
	public GameObject playerPrefab;//player prefab
	public GameObject player;//player
	public StartPointFadeOut startPoint;//game object that controls the animator on start
	
	private float timer;//a timer to count when restart level is pressed
	private bool animStarted;//if the start animation has started

	private void Awake()
	{
		manager=this;
	}

	public void RestartLevel()
	{
		// Stops a countdown already running, so repeated restarts never run two spawns.
		StopAllCoroutines();//stop any coroutines
		Destroy(player);//destroy player obj
		startPoint.Reset();//reset the start point anim obj
		StartCoroutine(CreatePlayer());//creaty a new player
	}

	private IEnumerator CreatePlayer()
	{
		//at first lets wait 1/2 the wait time without spamming
		timer=0;
		// The three loops have the same body and split the wait at 1/2 and 3/4. The timer grows by
		// TimeScale times deltaTime, so a scale of 0 holds the spawn. With waitTillSpawn 2 and
		// scale 1, the spawn comes after about 2 seconds.
		while(timer<LevelInfo.manager.waitTillSpawn*1f/2f)
		{
			yield return new WaitForEndOfFrame();
			//increase the timer acording to the time scale
			timer+=TimeManager.manager.TimeScale*Time.deltaTime;
			//start anim if needed
			if(TimeForAnim())
			{
				// animStarted makes the start animation fire once, when less than 0.75 of the wait
				// remains.
				animStarted=true;
				startPoint.PlayAnim();
			}
		}

		//spam wait till the 3/4 of wait time
		while(timer<LevelInfo.manager.waitTillSpawn*3f/4f)
		{
			yield return new WaitForEndOfFrame();
			//increase the timer acording to the time scale
			timer+=TimeManager.manager.TimeScale*Time.deltaTime;
			//start anim if needed
			if(TimeForAnim())
			{
				animStarted=true;
				startPoint.PlayAnim();
			}

		}

		//spam wait untill to finish it
		while(timer<LevelInfo.manager.waitTillSpawn)
		{
			yield return new WaitForEndOfFrame();
			//increase the timer acording to the time scale
			timer+=TimeManager.manager.TimeScale*Time.deltaTime;
			//start anim if needed
			if(TimeForAnim())
			{
				animStarted=true;
				startPoint.PlayAnim();
			}
		}

		//create the player
		if(player==null)
		{
			// Destroy takes effect at the end of the frame. After that the reference compares
			// equal to null, so a restart instantiates a fresh player.
			player=Instantiate(playerPrefab,transform.position,Quaternion.identity) as GameObject;
		}
		else{
			player.transform.position=transform.position;
		}
		//start counting the time again ant restart the counter
		TimeManager.manager.ResetCounter();
		TimeManager.manager.StartCounter();

		//start blink out
		StartCoroutine(startPoint.FadeOut());
		// Cleared so the next countdown can trigger the animation again.
		animStarted=false;
	}

	public void ResetPlayer()
	{
		StartCoroutine(ResetWithAnim());
	}

	/// <summary>
	/// Puts the player at the spawn point with zero velocity, hides it for 0.75 real-time-scaled
	/// seconds, then shows it again.
	/// </summary>
	private IEnumerator ResetWithAnim()
	{
		startPoint.PlayAnim();
		if(player!=null)
		{
			player.transform.position=transform.position;
			player.rigidbody2D.velocity=Vector2.zero;
		}

		DragAndLaunch.manager.SimulateCollisionExit();
		player.GetComponent<ForceManager>().applyGravity=true;
		player.SetActive(false);
		yield return new WaitForSeconds(.75f);
		player.SetActive(true);
		startPoint.Reset();
		player.GetComponent<TrailMaker>().NewDummyPosition();
		StartCoroutine(startPoint.FadeOut());
	}

	//returns if its time for start the anim
	private bool TimeForAnim()
	{
		return LevelInfo.manager.waitTillSpawn-timer<.75f && !animStarted;
	}
}
