// Stand-in for 2D Toolkit (the level sprites): a tinted, scaled sprite and its animator.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public string defaultClip = "default";
	public string playing;//the clip playing, null when stopped

	public void Play()
	{
		Play(defaultClip);
	}

	public void Play(string clip)
	{
		playing = clip;
	}

	public void StopAndResetFrame()
	{
		playing = null;
	}
}
