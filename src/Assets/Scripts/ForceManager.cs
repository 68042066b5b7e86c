/*
 * Replaces engine gravity on this body with a per-step force: the black hole force at its
 * position, plus Physics2D.gravity unless a zero-gravity trigger or the frozen flag turns it off.
 * That force becomes a velocity change of force / mass * fixedDeltaTime. While the game is paused,
 * velocity is stored and zeroed, then restored on resume. Entering a portal turns on a speed cap
 * for about one second.
 */
using UnityEngine;

public class ForceManager : MonoBehaviour {

	private Transform mTrans;
	private Vector2 finalForce;
	private Vector2 velocity;

	private Vector2 velocityAtPause;
	private Vector2 frameVelocity;
	public bool applyGravity;
	public bool frozen;
	private bool gotVelocity;
	public int maxVelocityMagnitude = 60;
	private double lastPortalTouch;
	private float magnitude;

	void Start()
	{
		mTrans = transform;
		// Zero gravity scale stops the engine from adding gravity on top of the gravity added in
		// FixedUpdate.
		rigidbody2D.gravityScale = 0;
		applyGravity = true;
	}

	void FixedUpdate () 
	{
		finalForce = BlackHoleManager.manager.GetForceAtPoint(mTrans.position);
		if(applyGravity && !frozen)
			finalForce += Physics2D.gravity;

		velocity = (finalForce / rigidbody2D.mass) * Time.fixedDeltaTime;

		// lastPortalTouch starts at 0, is set to 1 on portal entry and counts down each step, so
		// the cap only applies for roughly a second after a portal touch.
		if(rigidbody2D.velocity.magnitude > maxVelocityMagnitude && lastPortalTouch > 0)
		{
			rigidbody2D.velocity = rigidbody2D.velocity.normalized * maxVelocityMagnitude;
		}

		lastPortalTouch -= Time.fixedDeltaTime;

		if(!TimeManager.manager.GamePaused)
		{
			// gotVelocity makes the velocity capture happen once per pause, and on resume the
			// stored velocity is restored before this step's change is added.
			if(gotVelocity)
			{
				rigidbody2D.velocity = velocityAtPause;
				gotVelocity = false;
			}

			if(!rigidbody2D.isKinematic)
				rigidbody2D.velocity += velocity;
		}
		else if(!gotVelocity)
		{
			gotVelocity = true;
			velocityAtPause = rigidbody2D.velocity;
			rigidbody2D.velocity = Vector3.zero;
		}
	}

	void OnTriggerEnter2D(Collider2D obj)
	{
		if(obj.gameObject.CompareTag(Tags.ZeroGravityZone))
		{
			applyGravity = false;
		}

		if(obj.gameObject.CompareTag(Tags.Portal))
		{
			lastPortalTouch = 1;
		}
	}

	void OnTriggerExit2D(Collider2D obj)
	{
		if(obj.gameObject.CompareTag(Tags.ZeroGravityZone))
		{
			applyGravity = true;
		}
	}

	void OnTriggerStay2D(Collider2D obj)
	{
		// Re-clearing on every stay means that when overlapping zones are left one at a time, the
		// exit's reset to true is undone on the next step while still inside another zone.
		if(obj.gameObject.CompareTag(Tags.ZeroGravityZone))
		{
			applyGravity = false;
		}
	}
}
