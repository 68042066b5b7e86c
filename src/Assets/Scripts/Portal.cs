/*
 * Teleports the player between paired portals. On entry it picks the pair's front or back point
 * from the player's local direction and rotates the velocity by the angle between the two portals.
 * It then plays enter and exit animations while the player is frozen for 0.3 s, and flashes both
 * portals. The pair stays not ready until the player has moved MaxDistance away from it, so
 * arriving inside it does not send the player straight back. GetTeleportPoint must run before
 * AdjustVelocity, since it sets the normal and pairAngle that AdjustVelocity uses.
 */
using UnityEngine;
using System.Collections;

public class Portal : MonoBehaviour {

	public Portal pair;
	public tk2dSprite flashSprite;
	public tk2dSprite playerSprite;
	public Transform centerFront;
	public Transform centerBack;
	public bool applyReflect = false;

	Vector2 normal;
	float pairAngle;
	/// <summary>
	/// The largest distance between any two collider points; the player must get this far away
	/// before this portal re-arms.
	/// </summary>
	float maxDistance;
	float cDist;
	Transform player;
	bool ready = false;
	bool shouldRotateVelocity = false;

	public TravelDirection travelDirection = TravelDirection.Both;

	public bool Ready{get{return ready;}}
	/// <summary>
	/// If forward travel is not allowed, the back point is used instead and RotateVelocity is
	/// flagged.
	/// </summary>
	public Vector3 FrontPoint{get{ 
			if(travelDirection == TravelDirection.Forward || travelDirection == TravelDirection.Both){
				return centerFront.position;
			}
			else{
				shouldRotateVelocity = true;
				return centerBack.position;
			}
	}}
	public float MaxDistance{get{return maxDistance;}}
	public Vector3 BackPoint{get{
			if(travelDirection == TravelDirection.Backward || travelDirection == TravelDirection.Both){
				return centerBack.position;
			}else{
				shouldRotateVelocity = true;
				return centerFront.position;
			}
	}}
	public bool RotateVelocity{
		get{ return shouldRotateVelocity;}
		set{ shouldRotateVelocity = value;}
	}

	void Start(){                                               // Get the max distance between points
		PolygonCollider2D polygon = (PolygonCollider2D)collider2D;
		// Compares every pair of polygon points once and keeps the largest distance.
		for(int i = 0; i < polygon.points.Length-1; i++){
			for(int j = i; j < polygon.points.Length; j++){ 
				cDist = Vector2.Distance(polygon.points[i], polygon.points[j]);
				if(cDist > maxDistance){maxDistance = cDist;}
			}
		}
		playerSprite.gameObject.SetActive(false);
		ready = true;
	}

	void Update(){                                              // If enable, enable after distance
		if(ready){return;}
		else if(player && Vector3.Distance(transform.position, player.position) >= maxDistance){
			ready = true;
		}
	}

	void OnTriggerEnter2D(Collider2D obj){                      // Move to other portal
		if(obj.gameObject.CompareTag(Tags.Player) &&  ready){                  // Ignore if not ready
			// Disarms the destination so it ignores the player arriving inside it.
			pair.ready = false;
			pair.player = obj.transform;
			// The entry position is kept for the enter animation's sprite.
			Vector2 pos = obj.transform.position;
			obj.transform.position = GetTeleportPoint(obj.transform.position, obj.rigidbody2D.velocity);
			obj.rigidbody2D.velocity = AdjustVelocity(obj.transform.position, obj.rigidbody2D.velocity);
			SoundManager.manager.PlaySound(AudioEvent.Portal);
			obj.GetComponent<TrailMaker>().NewDummyPosition();
			// Started after the velocity is adjusted, so the coroutine stores and later restores
			// the adjusted velocity.
			StartCoroutine(WaitForAnim(obj.transform, pos));
			StartCoroutine(FlashPortal());
			StartCoroutine(pair.FlashPortal());
		}
	}

	IEnumerator FlashPortal(){                                  // Flash animation
		if(flashSprite == null){
			Debug.LogWarning(name + " doesn't have a flash sprite");
			yield break;
		}
		float timer = 0;
		Color color = flashSprite.color;
		color.a = 0;
		flashSprite.color = color;
		// Each phase runs at least 0.05 s; at 10 per second, alpha rises by about 0.5 at most
		// before fading back toward 0.
		while(timer < 0.05f){
			yield return new WaitForEndOfFrame();
			timer += Time.deltaTime;
			color.a = Mathf.MoveTowards(color.a, 0.5f, 10*Time.deltaTime);
			flashSprite.color = color;
		}
		timer = 0;
		while(timer < 0.05f){
			yield return new WaitForEndOfFrame();
			timer += Time.deltaTime;
			color.a = Mathf.MoveTowards(color.a, 0, 10*Time.deltaTime);
			flashSprite.color = color;
		}
	}

	public Vector3 GetTeleportPoint(Vector3 position, Vector3 velocity){    // Calculate where the player should appear
		normal = PhysicsNormal.GetNormal(position, transform);
		// The difference of the two z rotations in radians: 0° here and 90° on the pair gives π/2.
		pairAngle = (pair.transform.eulerAngles.z)-(transform.eulerAngles.z);
		pairAngle *= Mathf.Deg2Rad;
		
		// Moving toward this portal's local -x exits at the pair's front point; zero or positive x
		// exits at its back point.
		if(transform.InverseTransformDirection(velocity).x < 0){
			return pair.FrontPoint;
		}
		else{
			return pair.BackPoint;
		}
	}

	public Vector3 AdjustVelocity(Vector3 position, Vector3 velocity){      // Adjust the player's momentum after teleporting
		// Adds half a turn: with π/2 from GetTeleportPoint, this makes 3π/2.
		pairAngle += Mathf.PI;
		// Clears any flag set when FrontPoint or BackPoint fell back to the other side.
		pair.RotateVelocity = false;
		Vector3 temp = velocity;
		if(transform.InverseTransformDirection(velocity * Time.fixedDeltaTime).x > 0){
			if(applyReflect == false){ 
				float angle = Vector3.Angle(velocity, RotateVector(Vector2.right, pairAngle));
				if(angle > 90)
					temp = RotateVector(velocity, pairAngle);
				else
					temp = RotateVector(velocity, pairAngle);
			}
			else{ 
				pairAngle += Mathf.PI;
				temp = RotateVector(Vector3.Reflect(velocity, normal), pairAngle); 
				Debug.LogWarning("Warning: Case not treated");
			}
		}
		if(transform.InverseTransformDirection(velocity * Time.fixedDeltaTime).x < 0){
			if(applyReflect == false){ 
				// Angle in degrees between the velocity and this portal's own right direction.
				float angle = Vector3.Angle(velocity, RotateVector(Vector2.right, transform.eulerAngles.z*Mathf.PI/180));
				// Above 90° the velocity rotates by pairAngle; otherwise by angle minus 180
				// degrees, so 30° gives -150° in radians.
				if(angle > 90)
					temp = RotateVector(velocity, pairAngle);
				else
					temp = RotateVector(velocity, (angle-180)*Mathf.PI/180);
			}
			else{
				pairAngle += Mathf.PI;
				temp = RotateVector(Vector3.Reflect(velocity, normal), pairAngle); 

				Debug.LogWarning("Warning: Case not treated");
			}
		}
		// When the velocity's local x is exactly zero, neither branch runs and the velocity comes
		// back unchanged.
		return temp;	
	}

	/// <summary>
	/// Rotates counterclockwise by angle radians, so (1,0) rotated by π/2 gives (0,1); Vector3
	/// arguments lose their z.
	/// </summary>
	public Vector2 RotateVector(Vector2 v, float angle){
			float sin = Mathf.Sin(angle);
 			float cos = Mathf.Cos(angle);
 
 			float tx = v.x;
 			float ty = v.y;
 			v.x = (cos * tx) - (sin * ty);
 			v.y = (cos * ty) + (sin * tx);
 			return v;
	}

	IEnumerator WaitForAnim(Transform player, Vector2 impact){
		// Velocity is held and zeroed so the player waits in place for the 0.3 s of the
		// animations.
		Vector3 speed = player.rigidbody2D.velocity;
		player.rigidbody2D.velocity = Vector3.zero;
		playerSprite.gameObject.SetActive(true);
		pair.playerSprite.gameObject.SetActive(true);
		playerSprite.transform.position = impact;
		pair.playerSprite.transform.position = player.position;
		player.GetComponent<ForceManager>().frozen = true;
		DragAndLaunch.manager.playerModel.gameObject.SetActive(false);
		playerSprite.GetComponent<tk2dSpriteAnimator>().Play("portal_enter");
		pair.playerSprite.GetComponent<tk2dSpriteAnimator>().Play("portal_exit");
		yield return new WaitForSeconds(0.3f);
		player.GetComponent<ForceManager>().frozen = false;
		DragAndLaunch.manager.playerModel.gameObject.SetActive(true);
		playerSprite.GetComponent<tk2dSpriteAnimator>().StopAndResetFrame();
		pair.playerSprite.GetComponent<tk2dSpriteAnimator>().StopAndResetFrame();
		playerSprite.gameObject.SetActive(false);
		pair.playerSprite.gameObject.SetActive(false);
		player.rigidbody2D.velocity = speed;
	}
}
