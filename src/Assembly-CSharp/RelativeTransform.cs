using UnityEngine;

public class RelativeTransform : MonoBehaviour {
	
	private Vector2 newPosition;//new vector 2 position
	private Vector2 startPosition;//start vector 2 position

	/// <summary>
	/// Registers in Start, after SceneControl.Awake has created the list. startPosition is a
	/// Vector2, so a restart sets z to 0.
	/// </summary>
	private void Start()
	{
		//saving the start position
		startPosition=transform.position;

		//add this object to relative objects
		SceneControl.manager.relativeObjects.Add(this);
	}

	public void CallRestart()
	{
		//return to the start position
		transform.position=startPosition;
	}
}
