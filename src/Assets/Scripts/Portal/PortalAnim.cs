/*
 * Pulses the sprite's alpha between 0 and targetValue. Every timePerRound seconds the target
 * flips, and alpha moves at 1/timePerRound per second, so with both set to 1 it just reaches each
 * end.
 */
using UnityEngine;

public class PortalAnim : MonoBehaviour {

	public float timePerRound = 1;
	public float targetValue = 1;
	
	tk2dSprite mySprite;
	float timer;
	float alpha;
	float value;
	Color color;

	bool increase = false;

	void Start(){
		mySprite = GetComponent<tk2dSprite>();
		color = mySprite.color;
		color.a = 0;
		mySprite.color = color;
	}

	void Update(){
		timer += Time.deltaTime;
		if(timer >= timePerRound){
			timer = 0;
			value = (increase)? 0 : targetValue;
			increase = !increase;
		}
		alpha = Mathf.MoveTowards(alpha, value, 1/timePerRound * Time.deltaTime);
		color.a = alpha;
		mySprite.color = color;
	}
}
