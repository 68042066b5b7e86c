/*
 * Holds the accept button that TutorialScript wires to show the next tip.
 */
using UnityEngine;
public class TutorialTip : MonoBehaviour {
	public UIButton accept;
}
