/*
 * Gives each gravity point a pull that falls off linearly to zero at its reach, and plays a sound
 * when the player enters its reach. GetForceAtPoint sums the pulls, and the gravity variant adds
 * Physics2D gravity times the scale. FixedUpdate remembers, per entity, whether the player was in
 * reach, so the sound plays once per entry.
 */
using UnityEngine;

[System.Serializable]
public class GravityEntity
{
	public Transform center;
	public float strength;//pull at the center, a negative one pushes
	public float reach;//nothing past this distance
}

public class BlackHoleManager : MonoBehaviour 
{
	public static BlackHoleManager manager;

	public GravityEntity[] entities;
	private bool[] playerInReach;

	void Awake()
	{
		manager = this;
		playerInReach = new bool[entities.Length];
	}

	void FixedUpdate()
	{
		GameObject player = PlayerCreator.manager.player;
		for(int i = 0; i < entities.Length; i++)
		{
			bool inReach = player && Vector2.Distance(player.transform.position, entities[i].center.position) < entities[i].reach;
			if(inReach && !playerInReach[i])
				SoundManager.manager.PlaySound(AudioEvent.GravityEntity, entities[i].strength > 0 ? 1 : 0);
			playerInReach[i] = inReach;
		}
	}

	//the pull of every entity, stronger the nearer
	public Vector2 GetForceAtPoint(Vector2 point)
	{
		Vector2 force = Vector2.zero;
		for(int i = 0; i < entities.Length; i++)
		{
			Vector2 toCenter = (Vector2)entities[i].center.position - point;
			if(toCenter.magnitude < entities[i].reach)
				force += toCenter.normalized * entities[i].strength * (1 - toCenter.magnitude / entities[i].reach);
		}
		return force;
	}

	public Vector2 GetForceAtPointWithGravity(Vector2 point, float gravityScale)
	{
		return GetForceAtPoint(point) + Physics2D.gravity * gravityScale;
	}
}
