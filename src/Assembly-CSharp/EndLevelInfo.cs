/*
 * Draws a number with DigitNumber, then moves itself to the returned position.
 */
using UnityEngine;

public class EndLevelInfo : MonoBehaviour {
	
	public DigitNumber numberClass;
	public void SetUp(int number)
	{
		transform.localPosition=numberClass.SetNumber(number);
	}
}
