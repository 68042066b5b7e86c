/*
 * Reveals the end-of-level star rating: strokes, adjusted by a time bonus or penalty, are compared
 * with the level's optimal count and up to four stars appear one after another. HideAll resets the
 * layout, and ShowStars arms the masks and starts CalculatePoints. CalculatePoints launches a
 * ShrinkStar animation for each earned star, half a second apart, stops at the first one missed,
 * and then shows the level controls.
 */
using UnityEngine;
using System.Collections;

public class StarManager : MonoBehaviour {
	
	public static StarManager manager;
	
	public string starNotAchieved;
	public string starAchieved;
	
	/// <summary>
	/// Slots 0 to 2 hold the three-star layout, 3 to 5 are where those stars move when a fourth is
	/// earned, and 6 is the fourth star, so at least seven entries are needed.
	/// </summary>
	public Vector2[] positions;
	
	public UISprite firstStar;
	public UISprite firstMask;
	public UISprite secondStar;
	public UISprite secondMask;
	public UISprite thirdStar;
	public UISprite thirdMask;
	public UISprite fourthStar;
	public UISprite fourthMask;
	
	private int scoredStrokes = 0;
	private int optimalStrokes = 0;
	
	public bool playSounds = true;
	
	public float scale = 1.25f;
	
	private float shrinkDuration = .35f;
	private float moveDuration = .3f;
	
	void Awake(){
		manager = this;
	}
	
	public void HideAll(){
		firstStar.transform.localPosition = positions[0];
		firstStar.spriteName = starNotAchieved;
		firstStar.enabled = true;
		firstMask.enabled = false;

		secondStar.transform.localPosition = positions[1];
		secondStar.spriteName = starNotAchieved;
		secondStar.enabled = true;
		secondMask.enabled = false;
		
		thirdStar.transform.localPosition = positions[2];
		thirdStar.spriteName = starNotAchieved;
		thirdStar.enabled = true;
		thirdMask.enabled = false;
		
		fourthStar.enabled = false;
		fourthMask.enabled = false;
	}
	
	/// <summary>
	/// Masks are enabled but fully transparent, so they stay invisible until ShrinkStar fades them
	/// in; the fourth star stays disabled until its own animation ends.
	/// </summary>
	public void ShowStars(){
		playSounds = true;
		fourthStar.enabled = false;
		firstMask.enabled = true;
		firstMask.transform.localScale = Vector3.one * scale;
		firstMask.alpha = 0;
		secondMask.enabled = true;
		secondMask.transform.localScale = Vector3.one * scale;
		secondMask.alpha = 0;
		thirdMask.enabled = true;
		thirdMask.transform.localScale = Vector3.one * scale;
		thirdMask.alpha = 0;
		fourthMask.enabled = true;
		fourthMask.transform.localScale = Vector3.one * scale;
		fourthMask.alpha = 0;
		
		firstStar.transform.localPosition = positions[0];
		firstStar.spriteName = starNotAchieved;
		
		secondStar.transform.localPosition = positions[1];
		secondStar.spriteName = starNotAchieved;
		
		thirdStar.transform.localPosition = positions[2];
		thirdStar.spriteName = starNotAchieved;
		
		fourthStar.spriteName = starNotAchieved;
		
		StartCoroutine(CalculatePoints());
	}
	
	IEnumerator CalculatePoints(){
		scoredStrokes = PersistentDataManager.manager.CurrentStrokes;
		optimalStrokes = PersistentDataManager.manager.OptimalStrokes;
		
		int timePenalty = (int) (TimeManager.manager.GetLevelTime - PersistentDataManager.manager.OptimalLevelTime);
		int starPenalty = (int) Mathf.Abs( timePenalty / PersistentDataManager.manager.PenaltyLevelTime );
		
		// Over time adds one stroke per whole penalty period plus one; under time removes one per
		// whole period. With a period of 5: 7 s over gives -2, adding two strokes; 12 s under
		// removes two; 3 s under changes nothing.
		starPenalty = timePenalty > 0 ? -(starPenalty +1) : starPenalty;
		
		scoredStrokes -= starPenalty;
		
		// Thresholds drop by one per star: optimal+3, +2, +1, then optimal. With optimal 4 and 5
		// strokes, stars one and two are earned and the third test fails.
		if(scoredStrokes < optimalStrokes + 3)
			StartCoroutine( ShrinkStar(firstStar, firstMask, 1) );
		else {
			EndLevelWindow.manager.ShowLevelControls();
			// This is called here only when no star is earned; otherwise the last earned star's
			// ShrinkStar calls it.
			EveryPlayController.manager.ShowAtEnd();
			yield break;
		}
		
		yield return new WaitForSeconds(.5f);
		
		if(playSounds) SoundManager.manager.PlaySound(AudioEvent.StarAquired, 1);
		
		if(scoredStrokes < optimalStrokes + 2)
			StartCoroutine( ShrinkStar(secondStar, secondMask, 2) );
		else {
			EndLevelWindow.manager.ShowLevelControls();
			yield break;
		}
		
		yield return new WaitForSeconds(.5f);
		
		if(playSounds) SoundManager.manager.PlaySound(AudioEvent.StarAquired, 2);

		if(scoredStrokes < optimalStrokes + 1)
			StartCoroutine( ShrinkStar(thirdStar, thirdMask, 3) );
		else {
			EndLevelWindow.manager.ShowLevelControls();
			yield break;
		}
		
		yield return new WaitForSeconds(.5f);
		
		if(playSounds) SoundManager.manager.PlaySound(AudioEvent.StarAquired, 3);

		if(scoredStrokes < optimalStrokes)
			StartCoroutine( ShrinkStar(fourthStar, fourthMask, 4) );
		else {
			EndLevelWindow.manager.ShowLevelControls();
			yield break;
		}
		
		yield return new WaitForSeconds(.5f);
		
		if(playSounds) SoundManager.manager.PlaySound(AudioEvent.StarAquired, 4);

		EndLevelWindow.manager.ShowLevelControls();
	}
	
	IEnumerator ShrinkStar(UISprite onThis, UISprite thisSprite, int count){
		noParameters toCall = null;
		// Keeps the callback only for the last star that will be earned; for count 2 that is
		// exactly optimal+1 strokes, since fewer would earn the third too.
		switch(count){
		case 1: 
			if(scoredStrokes >= optimalStrokes + 2)
				toCall = EveryPlayController.manager.ShowAtEnd;
			break;
		case 2:
			if(scoredStrokes == optimalStrokes + 1)
				toCall = EveryPlayController.manager.ShowAtEnd;
			break;
		case 3:
			if(scoredStrokes == optimalStrokes)
				toCall = EveryPlayController.manager.ShowAtEnd;
			break;
		case 4:
			if(scoredStrokes <= optimalStrokes-1)
				toCall = EveryPlayController.manager.ShowAtEnd;
			break;
		}
		// After half a second hidden, the mask shrinks from twice its size to normal while fading
		// in over shrinkDuration; halfway through, scale is 1.5 and alpha 0.5.
		thisSprite.spriteName = starAchieved;
		float duration = shrinkDuration;
		yield return new WaitForSeconds(.5f);
		if(count == 4)
			StartCoroutine(Reposition());
		while(duration > 0){
			thisSprite.transform.localScale = Vector3.one * (1f + (1 * duration / shrinkDuration ));
			thisSprite.alpha =  1f - duration / shrinkDuration;
			duration -= Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		onThis.enabled = true;
		thisSprite.alpha = 0;
		// optimal+4-count is the same threshold CalculatePoints tested before starting this star.
		onThis.spriteName = scoredStrokes < optimalStrokes + 4 - count ? starAchieved : starNotAchieved;
		yield return new WaitForSeconds(shrinkDuration);
		if(toCall != null)
			toCall();
	}
	
	/// <summary>
	/// Puts the fourth star at slot 6 and, for moveDuration, slides the others toward slots 3 to 5,
	/// all at the speed that covers slot 1 to slot 3 in that time; MoveTowards never overshoots.
	/// </summary>
	IEnumerator Reposition(){
		fourthStar.transform.localPosition = positions[6];
		float duration = moveDuration;
		while(duration > 0){
			firstStar.transform.localPosition = Vector3.MoveTowards( firstStar.transform.localPosition, 
			                                                        positions[3], 
			                                                        (positions[3] - positions[1]).magnitude * 1f / moveDuration * Time.deltaTime );
			secondStar.transform.localPosition = Vector3.MoveTowards( secondStar.transform.localPosition, 
			                                                         positions[4], 
			                                                         (positions[3] - positions[1]).magnitude * 1f / moveDuration * Time.deltaTime );
			thirdStar.transform.localPosition = Vector3.MoveTowards( thirdStar.transform.localPosition, 
			                                                        positions[5], 
			                                                        (positions[3] - positions[1]).magnitude * 1f / moveDuration * Time.deltaTime );
			duration -= Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
	}
}
