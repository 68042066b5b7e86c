/*
 * Drives the end-of-level results panel. SetLevelInfo fills the time and stroke labels, derives a
 * stroke bonus and a time bonus, and stores their combined star count for StarsAquired, which the
 * recording controller reads when tagging a clip. LoadNextLevel slides the panel toward the UI
 * swap point while fading in the dark background, then asks LevelInfo for the next level. Start
 * wires the next-level button only when a later scene exists. ShowLevelControls fades the control
 * widget in over half a second.
 */
using System.Collections;
using UnityEngine;

public class EndLevelWindow : MonoBehaviour {

    public static EndLevelWindow manager;

    public UIButton nextLevelControl;

    public UIButton restartGameControl;

    public UIButton mainMenuControl;

    public UIWidget controls;

    public UILabel level;

    public UILabel pTime;

    public UILabel oTime;

    public UILabel penTime;

    public UILabel starHit;

    public UILabel starTime;

    public UILabel hitYou;

    public UILabel hitOpt;

	private int starsWorth;

	public int StarsAquired {
		get {	return starsWorth;	}
	}

	/// <summary>
	/// Uses the same time formula as SetLevelInfo. With optimal 30s and penalty 10s: 45s gives diff
	/// 15, which truncates to 1 and becomes -2 because the time is over optimal; 25s gives 0; 5s
	/// gives diff -25 and +2. Any time past optimal costs at least one star.
	/// </summary>
	public int TimeStarsBonus {
		get{
			int diff = (int) (TimeManager.manager.GetLevelTime - PersistentDataManager.manager.OptimalLevelTime);
			int starsTime = (int) Mathf.Abs (diff / PersistentDataManager.manager.PenaltyLevelTime);
			return diff > 0? -(starsTime + 1): starsTime;
		}
	}

	private void Awake () {
		manager = this;
	}

    private void Start()
    {
        // Application.levelCount - 1 is the last scene index, so the button is hidden on the final
        // level rather than wired.
        if (LevelInfo.manager.currentLevel < Application.levelCount - 1)
        {
            nextLevelControl.onClick.Add(new EventDelegate(this, "LoadNextLevel"));
        }
        else
        {
            nextLevelControl.gameObject.SetActive(false);
        }
    }

    public void SetLevelInfo()
    {
        pTime.text = (int)TimeManager.manager.GetLevelTime + "s";
        oTime.text = (int)PersistentDataManager.manager.OptimalLevelTime + "s";
        penTime.text = (int)PersistentDataManager.manager.PenaltyLevelTime + "s";

        hitYou.text = PersistentDataManager.manager.CurrentStrokes + string.Empty;
        hitOpt.text = PersistentDataManager.manager.OptimalStrokes + string.Empty;
        level.text = "Level " + LevelInfo.manager.currentLevel + " Completed";

		// The stroke bonus is clamped to -3..+1. With optimal 4, three strokes gives +1 and nine
		// strokes gives -5, which is clamped to -3.
		int diff = PersistentDataManager.manager.OptimalStrokes - PersistentDataManager.manager.CurrentStrokes;
		diff = diff > 1? 1:(diff < -3?-3:diff );

		if( diff == 0 ){
			starHit.text = "0";
		}
		else if( diff > 0){
			starHit.text = "+" + diff;
		}
		else{
			starHit.text = diff + string.Empty;
		}

		int timeDiff = (int) (TimeManager.manager.GetLevelTime - PersistentDataManager.manager.OptimalLevelTime);

		int starsTime = (int) Mathf.Abs (timeDiff / PersistentDataManager.manager.PenaltyLevelTime);
		starsTime = timeDiff > 0? -(starsTime + 1): starsTime;

		if( starsTime == 0 ){
			starTime.text = "0";
		}
		else if ( starsTime > 0 ) {
			starTime.text = "+" + starsTime;
		}
		else{
			starTime.text = starsTime + string.Empty;
		}

		// The base is 3 stars plus both bonuses, clamped to 0..4. A +1 stroke bonus with a 0 time
		// bonus gives 4; -3 and -2 give -2, which is stored as 0.
		starsWorth = 3 + starsTime + diff;
		starsWorth = starsWorth < 0? 0: (starsWorth > 4? 4:starsWorth);
	}

	public void LoadNextLevel(){
		StartCoroutine( BeginLoadNextLevel() );
	}

	private IEnumerator BeginLoadNextLevel(){

		EveryPlayController.manager.HideController ();

		// The starting gap is measured once, so the background alpha rises from 0 toward 1 as the
		// gap shrinks. Each frame covers 10% of the remaining distance, and the loop ends once the
		// panel is within 10 units.
		float maxDist = Vector3.Distance( transform.localPosition, UIManager.manager.swapPoint.localPosition ); 

		while( Vector3.Distance( transform.localPosition, UIManager.manager.swapPoint.localPosition ) > 10f ){
			transform.localPosition = Vector3.Lerp( transform.localPosition, UIManager.manager.swapPoint.localPosition, 0.1f );
			UIManager.manager.darkBackground.alpha = 1f - (Vector3.Distance( transform.localPosition, UIManager.manager.swapPoint.localPosition )/maxDist);
			yield return new WaitForEndOfFrame();
		}
		LevelInfo.manager.LoadNextLevel( transform );
	}

	public void ShowLevelControls(){
		StartCoroutine( ShowControls() );
	}

	/// <summary>
	/// The control widget is activated at alpha 0, then its alpha follows timer/0.5 each frame
	/// until half a second has passed.
	/// </summary>
	private IEnumerator ShowControls(){
		float timer = 0;
		controls.gameObject.SetActive (true);
		controls.alpha = 0f;

		while (timer < 0.5f) {
			timer += Time.deltaTime;
			controls.alpha = timer/0.5f;
			yield return new WaitForEndOfFrame();
		}
	}
}
