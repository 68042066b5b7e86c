/*
 * Builds the level-select grid. One frame after Start, LoadLevels creates or reuses a SingleLevel
 * tile for each of 42 levels and fills it with strokes and time bonus from PlayerPrefs. It places
 * the tiles in three columns and adds the row snap points PageDrag scrolls between. It then sets
 * the drag bounds and scrolls to the first snap point. ReloadScores reruns the same pass, and
 * FinishedLoading reports when a pass is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HighScore : MonoBehaviour {

	public static HighScore manager;
    private const int maxLevels = 42;

	private List<SingleLevel> levels;
	private SingleLevel singleLevel;

	public Transform container;
	public GameObject template;

	private GameObject instance;
	private int levelId;
	private int currentStrokes;
	private int optimalStrokes;
    private int timeStarBonus;
	private string levelKey;
	private Vector3 mPos ;

	public float xOffset;
	public float yOffset;
	public float startXOffset;
	public float startYOffset;

	private bool finishedLoading;
	public bool FinishedLoading {
		get { return finishedLoading; }
	}

	void Awake () {
		manager =  this;
	}

	private IEnumerator Start () {
		levels = new List<SingleLevel>();
		yield return new WaitForEndOfFrame();
		LoadLevels ();
		finishedLoading = true;
		UIManager.manager.HideHighScore ();
	}

	private void LoadLevels() {
		for (int j= 0; j < maxLevels; j++) {
			// Matching by levelId lets later passes reuse tiles instead of duplicating them; on
			// the first pass the list is empty, so every tile is instantiated.
			singleLevel = levels.Find(delegate(SingleLevel x){ return x.levelId == j+1;});

			if( singleLevel == null ){
					instance = Instantiate (template) as GameObject;
					instance.transform.parent = container;
					instance.transform.localScale = Vector3.one;
					singleLevel = instance.GetComponent<SingleLevel> ();
					levels.Add (singleLevel);
			}
				singleLevel.name = "level_" + (j + 1);
				levelId = j+1;
				levelKey = "level_" + levelId;
				
				// Keys are "level_N" plus a tag suffix. Missing keys read as 0, and SingleLevel
				// shows no stars when currentStrokes is 0.
				currentStrokes = PlayerPrefs.GetInt (levelKey + PlayerPrefsTags.currentStrokesTag, 0);
				optimalStrokes = PlayerPrefs.GetInt (levelKey + PlayerPrefsTags.optimalStrokesTag, 0);
			    timeStarBonus = PlayerPrefs.GetInt(levelKey + PlayerPrefsTags.timeStarBonus, 0);
				singleLevel.SetData (levelId, optimalStrokes, currentStrokes, timeStarBonus);
				Arrange (singleLevel, j);
			}

			container.GetComponent<PageDrag> ().SetMinMax ();
			// The object is briefly activated for the scroll reset, and its earlier active state
			// is then restored.
			bool wasActive = gameObject.activeSelf;
			gameObject.SetActive (true);
			container.localPosition = new Vector3(container.localPosition.x,-50f);
			container.GetComponent<PageDrag>().AutoArrange(0);
			gameObject.SetActive (wasActive);
	}

	public void ReloadScores() {
		finishedLoading = false;
		LoadLevels ();
		finishedLoading = true;
 		gameObject.SetActive(false);
	}

	private void Arrange(SingleLevel level, int index){
		int line = index/3;
		int col = index%3;
		
		mPos.y = startYOffset - line * yOffset;
		mPos.z = -100f;
		switch (col) {
				case 0:
						mPos.x = -xOffset;
						break;
				case 1:
						mPos.x = 0f;
						break;
				case 2:
						mPos.x = xOffset;
						break;
		}
		
		level.transform.localPosition =  mPos;


		// Adds one snap point per row, taken from the middle column, for rows 1 to 12. The Find
		// check stops reloads from adding duplicates, so snapPoints[0] belongs to row 1.
		if (line > 0 && line < 13 && col == 1 && container.Find("snapPoint_" + line) == null) {
			Transform snapPoint = new GameObject().transform;
			snapPoint.parent = container;
			snapPoint.name = "snapPoint_" + line;
			// Every snap point shares x -325, so snap points differ only in their row height.
			mPos.x = -325f;
			snapPoint.localPosition = mPos;
			container.GetComponent<PageDrag>().snapPoints.Add( snapPoint );
		}
	}

	public void BackOneWindow(){
		UIManager.manager.BackOneWindow ();
	}

	public void ShowHighScore(){
		UIManager.manager.SetActive (Window.HighScores, null);
	}
}
