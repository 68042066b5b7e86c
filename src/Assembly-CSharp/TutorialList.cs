/*
 * Keeps a tutorial tip list reachable through a static field set in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialList : MonoBehaviour {
	
	public static TutorialList manager;
	public List<TutorialTip> tutorials;

	private void Awake()
	{
		manager=this;
	}

}
