/*
 * Shows or hides a sprite through its alpha: Reset and FadeOut set it to 0 at once, and PlayAnim
 * sets it to 1 and starts its animator.
 */
using UnityEngine;
using System.Collections;

public class StartPointFadeOut : MonoBehaviour {

	public tk2dSprite sprite;
	private Color color;
	
	public void Reset()
	{
		color = sprite.color;
		color.a = 0;
		sprite.color = color;
	}

	public IEnumerator FadeOut()
	{
		color.a = 0;
		sprite.color = color;
		yield break;
	}

	public void PlayAnim()
	{
		// color is only copied from the sprite in Reset, so before that call the colour channels
		// written here are zero.
		color.a = 1;
		sprite.color = color;
		sprite.GetComponent<tk2dSpriteAnimator>().Play();
	}
}
