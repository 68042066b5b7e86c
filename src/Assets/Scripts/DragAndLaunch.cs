using UnityEngine;
using System.Collections.Generic;

public class DragAndLaunch : MonoBehaviour {

	public static DragAndLaunch manager;//singleton
	public static bool AboutToLaunch;//if the player is aiming
	public Transform playerModel;//the player's visual child
	public float maxVelocity = 20;//the strongest launch
	public float dragScale = 4;//launch velocity for each world unit dragged
	public float pathDrag = .5f;//velocity the predicted path loses at each bounce, as a bouncy floor does

	private List<Collider2D> contacts;//grounds and walls the player touches
	private Vector3 pressPoint;//where the drag started
	private Vector2 launchVelocity;//the velocity of the launch
	private CircleCollider2D circle;//the player's collider

	private void Awake()
	{
		//singleton
		manager=this;
		AboutToLaunch=false;
		contacts=new List<Collider2D>();
		circle=GetComponent<CircleCollider2D>();
	}

	private void Update()
	{
		//only aim on the game screen
		if(UIManager.manager.CurrentWindow!=Window.GameScreen)
			return;

		//a press on the player while it touches ground or a wall starts aiming
		if(Input.GetMouseButtonDown(0) && contacts.Count>0 && circle.OverlapPoint(MousePoint()))
		{
			AboutToLaunch=true;
			pressPoint=MousePoint();
			SoundManager.manager.PlaySound(AudioEvent.DrawPath);
		}

		if(!AboutToLaunch)
			return;

		//the launch goes opposite to the drag
		launchVelocity=Vector2.ClampMagnitude((pressPoint-MousePoint())*dragScale,maxVelocity);
		PathPrediction.manager.PredictPath(transform.position,rigidbody2D.mass,launchVelocity,Vector2.right*maxVelocity,pathDrag,circle.radius);

		if(Input.GetMouseButtonUp(0))
		{
			AboutToLaunch=false;
			PathPrediction.manager.ClearPath();
			rigidbody2D.velocity=launchVelocity;
			SoundManager.manager.PlaySound(AudioEvent.Launch);
			PersistentDataManager.manager.Stroke();
		}
	}

	//the pointer in the world
	private Vector3 MousePoint()
	{
		Vector3 point=Camera.main.ScreenToWorldPoint(Input.mousePosition);
		point.z=0;
		return point;
	}

	private void OnCollisionEnter2D(Collision2D collision)
	{
		if(collision.gameObject.CompareTag(Tags.GroundCollision) || collision.gameObject.CompareTag(Tags.WallCollision))
		{
			contacts.Add(collision.collider);
			SoundManager.manager.PlaySound(AudioEvent.WallHit);
		}
	}

	private void OnCollisionExit2D(Collision2D collision)
	{
		contacts.Remove(collision.collider);
	}

	private void OnTriggerEnter2D(Collider2D obj)
	{
		if(obj.CompareTag(Tags.Objective))
		{
			SceneControl.manager.Collect(obj.GetComponent<ObjectiveOrb>());
			SoundManager.manager.PlaySound(AudioEvent.Collect);
		}
	}

	//forget the contacts, as when the player is moved back to the start
	public void SimulateCollisionExit()
	{
		contacts.Clear();
	}
}
