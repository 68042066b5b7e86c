using UnityEngine;

/// <summary>
/// Bounces the player off this bound by flipping the velocity component that points outward.
/// </summary>
public class SceneBounds : MonoBehaviour
{
	private GameObject playerGo;//player game object
	private Transform player;//player
	private Transform mTrans;//this transform
	private noParameters mySide;//check where the bound site is
	public BoundSide myBoundSide;//site type
	private Vector2 newVelocity;

	/// <summary>
	/// myBoundSide is read only here, and only Left, Right and Top assign a check.
	/// </summary>
	private void Awake()
	{	
		//passing values to my side
		switch(myBoundSide)
		{
		case BoundSide.Left:
			mySide=new noParameters(CheckLeft);
			break;
		case BoundSide.Right:
			mySide=new noParameters(CheckRight);
			break;
		case BoundSide.Top:
			mySide=new noParameters(CheckTop);
			break;
		}

		mTrans=transform;
	}
	
	/// <summary>
	/// Runs in FixedUpdate so the velocity change lines up with physics steps.
	/// </summary>
	private void FixedUpdate()
	{
		//lets find the player
		if(!player)
		{
			playerGo=PlayerCreator.manager.player;
			if(playerGo)
			{
				player=PlayerCreator.manager.player.transform;
			}
		}

		//if player is still no created we dont need to do anything
		if(!player)
		{
			return;
		}

		//invoking the delegate
		mySide();
	}

	//check the left site to see if the player crossed it
	private void CheckLeft()
	{
		// Only outward motion is flipped, e.g. (-3, 2) becomes (3, 2). A player already heading
		// back in is left alone.
		if(player.position.x<=mTrans.position.x)
		{
			if(player.rigidbody2D.velocity.x<0)
			{
				newVelocity.x=-player.rigidbody2D.velocity.x;
				newVelocity.y=player.rigidbody2D.velocity.y;
				
				player.rigidbody2D.velocity=newVelocity;
			}
		}
	}
	
	//check the right site to see if the player crossed it
	private void CheckRight()
	{
		if(player.position.x>=mTrans.position.x)
		{
			if(player.rigidbody2D.velocity.x>0)
			{
				newVelocity.x=-player.rigidbody2D.velocity.x;
				newVelocity.y=player.rigidbody2D.velocity.y;
				
				player.rigidbody2D.velocity=newVelocity;
			}
		}
	}

	//check the top site to see if the player crossed it
	private void CheckTop()
	{
		if(player.position.y>=mTrans.position.y)
		{
			if(player.rigidbody2D.velocity.y>0)
			{
				newVelocity.y=-player.rigidbody2D.velocity.y;
				newVelocity.x=player.rigidbody2D.velocity.x;
				
				player.rigidbody2D.velocity=newVelocity;
			}
		}
	}
}
