using UnityEngine;
using System.Collections;

/// <summary>
/// Keeps the view on one side of the scene at a time. Drags are clamped between leftEdge and
/// rightEdge, offset by anchor, and the camera eases to an edge when the player goes off screen.
/// </summary>
public class CameraController : MonoBehaviour {

	private const int dimValue = -25;

	public static CameraController manager;//singleton
	public Transform leftEdge;//left scene edge
	public Transform rightEdge;//right scene edge
	public Transform anchor;//anchor is this game object
	private Transform player;//player transform
	private Transform mTrans;//this transform
	public Vector3 position;//the position of the player in the screen
	public Vector3 camPos;//the new camera Position
	private  bool lerpLeft;//if we are lerping the left side
	private bool lerpRight;//if we are lerping the right side
	private bool movingByDrag;//if we are dragging the camera
	
	private void Awake()
	{
		//singleton
		manager=this;
	}
		
	private void Start()
	{
		// The camera starts at the edge on the spawn point's side, and a spawn x below 0 counts as
		// the left side.
		if(PlayerCreator.manager.transform.position.x<0)
		{
			//we are on the left scene side
			camPos.x=leftEdge.position.x-anchor.position.x;
		}
		else
		{
			//we are on the ritgh scene side
			camPos.x=rightEdge.position.x+anchor.position.x;
		}
		
		//set up z and y
		camPos.z=-10;
		// Only x changes after this. Drags zero their y, and the edge eases set only x.
		camPos.y=0;
		//passing the transform
		mTrans=transform;
		//applying position
		mTrans.localPosition=camPos;
	}

	public void OnPress(bool press)
	{
		movingByDrag=press;
	}

	/// <summary>
	/// Each drag delta is divided by -25, which scales it down and inverts it. A 50 pixel drag to
	/// the right moves camPos.x by -2, and the result is then clamped to the two edge positions.
	/// </summary>
	public void OnDrag(Vector2 delta)
	{
		//only move when in game screen
		if(UIManager.manager.CurrentWindow!=Window.GameScreen)
			return;
		
		//#check if were not on launching mode
		if(DragAndLaunch.manager!=null && DragAndLaunch.AboutToLaunch)
			return;
		
		//offset the drag
		delta/=dimValue;
		
		//just making sure we are not toooo close to a edge
		if(lerpLeft)
		{
			// A drag cancels any edge ease in progress, so the two do not pull camPos different
			// ways.
			lerpLeft=false;
			StopCoroutine("LerpLeft");
		}
		if(lerpRight)
		{
			lerpRight=false;
			StopCoroutine("LerpRight");
		}
		
		//just one axis
		delta.y=0;
		
		//add to cam position
		camPos+=(Vector3)delta;
		
		//lets check the left edge
		if(camPos.x<leftEdge.position.x-anchor.position.x)
			camPos.x=leftEdge.position.x-anchor.position.x;
		
		//lets check the right edge
		if(camPos.x>rightEdge.position.x+anchor.position.x)
			camPos.x=rightEdge.position.x+anchor.position.x;
	}
			
	private void Update () 
	{
		//lets find the player
		if(!PlayerCreator.manager.player)
			return;
		
		//finding player
		if(!player)
		{
			player=PlayerCreator.manager.player.transform;
		}
		
		//if player is still no created we dont need to do anything
		if(!player)
			return;
		
		// camPos is applied here only while pressed. Otherwise only the edge coroutines move the
		// camera.
		if(movingByDrag)
		{
			// Each frame covers a quarter of the remaining gap, so the speed depends on frame
			// rate.
			mTrans.localPosition=Vector3.Lerp(mTrans.localPosition,camPos,.25f);
		}
				//finding screen positions
				position=Camera.main.WorldToScreenPoint(player.position);
				
				//see if offscreen
				if(position.x<0 || position.x>Screen.width)
				{
						//and aply an offset on cam pos
						if(player.position.x<0)
						{
							//left side
							if(!lerpLeft)
							{
								//stop right coroutine
								lerpRight=false;
								// Starting by name is what lets StopCoroutine with the same name
								// stop it. Stopping the other side first keeps a single ease
								// running.
								StopCoroutine("LerpRight");
								//stop previous and start a new one
								StartCoroutine("LerpLeft");
							}
						}
						else
						{
								if(!lerpRight)
								{
								//stop left coroutine
								lerpLeft=false;
								StopCoroutine("LerpLeft");
								//stop previous and start a new one
								StartCoroutine("LerpRight");
								}
						}
				}
	}

	/// <summary>
	/// Does nothing while dragging. Otherwise it sets camPos to the left edge and eases there, then
	/// snaps exactly.
	/// </summary>
	private IEnumerator LerpLeft()
	{
		//just making sure were not dragging
		if(movingByDrag)
			yield break;

		//define that we are lerping now
		lerpLeft=true;

		//define cam pos
		camPos.x=leftEdge.position.x-anchor.position.x;
				
				// A fixed-fraction lerp never lands exactly, so the loop ends within 0.01. A 10
				// unit gap shrinks to 9.25 after one frame.
				while(mTrans.localPosition.x>camPos.x+.01f)
				{
						mTrans.localPosition=Vector3.Lerp(mTrans.localPosition,camPos,.075f);
						yield return new WaitForEndOfFrame();
				}
		mTrans.localPosition=camPos;
		
		//define that we are done lerping
		lerpLeft=false;
	}

	private IEnumerator LerpRight()
	{
		//just making sure were not dragging
		if(movingByDrag)
			yield break;
		
		//define that we are lerping now
		lerpRight=true;
		
		//define cam pos
		camPos.x=rightEdge.position.x+anchor.position.x;
		
		// Same 0.01 tolerance as LerpLeft, mirrored for the right edge.
		while(mTrans.localPosition.x<camPos.x-.01f)
		{
			mTrans.localPosition=Vector3.Lerp(mTrans.localPosition,camPos,.075f);
			yield return new WaitForEndOfFrame();
		}
		mTrans.localPosition=camPos;
		
		//define that we are done lerping
		lerpRight=false;
	}
}
