/*
 * Flips the sprite horizontally to face the direction of horizontal travel, keeping its last
 * facing when x velocity is zero.
 */
using UnityEngine;

public class LookAhead : MonoBehaviour {
	
	public Transform sprite;
	private Vector3 zerooneone = new Vector3(0, 1, 1);
	
	// Update is called once per frame
	void Update () 
	{
		// Vector3.left + (0,1,1) gives a scale of (-1,1,1).
		sprite.localScale = rigidbody2D.velocity.x < 0 ? 
								Vector3.left + zerooneone :
								(rigidbody2D.velocity.x > 0 ?
									Vector3.right + zerooneone:
									sprite.localScale
								);
	}
}
