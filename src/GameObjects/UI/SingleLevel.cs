/*
 * One tile in the level grid. SetData resets all four stars to the locked sprite, shows the level
 * number, lights the earned stars and greys out tiles beyond the unlocked level. LoadLevel ignores
 * locked tiles; otherwise it hides the extras panel, stops recording and hands LoadLevelDel to
 * UIManager, which loads the level by id.
 */
using UnityEngine;

public class SingleLevel : MonoBehaviour 
{

		public UILabel number;
		public UISprite sprite;

		public int levelId;
		public int optimalStrokes;
		public int currentStrokes;
        public int timeStarBonus;

		public string spriteLocked;
		public string spriteUnlocked;
		public UISprite[] stars;

		public Vector3[] locations;

        public int StarsAquired
        {
            get
            {
                // Strokes under optimal give 4 stars, equal gives 3, and each extra stroke removes
                // one, reaching 0 at three over; the time bonus is then added, with a floor of 0.
                // Optimal 5, six strokes and bonus -2 gives 2 - 2 = 0. There is no upper cap here,
                // so the display clamps to 4.
                int diff = currentStrokes - optimalStrokes;
                int modifier = (diff < 0) ? 4 : (diff > 3) ? 0 : 3 - diff;
                modifier += timeStarBonus;

                return modifier < 0? 0: modifier;
            }
        }

		private bool levelLocked;

		public void SetData(int levelId, int oStrokes, int cStrokes, int starBonus )
		{	
				// The stars array must have at least four entries.
				for (int j=0; j< 4; j++) {
						stars [j].spriteName = this.spriteLocked;
				}
				
				this.levelId = levelId;
				this.optimalStrokes = oStrokes;
				this.currentStrokes = cStrokes;
                this.timeStarBonus = starBonus;

				SetLevelInfo ();
				ShowStarsAquired ();
		}


		public void ShowStarsAquired()
		{
				// currentStrokes 0 marks an unplayed level, so no stars are lit.
				if (currentStrokes > 0) { 
						for (int j=0; j< 4 && j < (StarsAquired>4?4:StarsAquired) ; j++) {
							stars [j].spriteName = this.spriteUnlocked;
						}
				} 

				// The three-star layout uses locations 0 to 2 and the four-star layout uses 3 to
				// 6, so locations needs seven entries.
				if ( StarsAquired < 4 || currentStrokes == 0 ) {
						this.stars [3].enabled = false;
						this.stars [0].transform.localPosition = locations [0];
						this.stars [1].transform.localPosition = locations [1];
						this.stars [2].transform.localPosition = locations [2];
				} else {
						this.stars [3].enabled = true;
						this.stars [0].transform.localPosition = locations [3];
						this.stars [1].transform.localPosition = locations [4];
						this.stars [2].transform.localPosition = locations [5];
						this.stars [3].transform.localPosition = locations [6];
				}
				
				// Levels beyond LevelUnlocked are dimmed and flagged, and LoadLevel checks the
				// flag.
				if (this.levelId > PersistentDataManager.manager.LevelUnlocked) {
						sprite.color = new Color(0.4f,0.4f,0.4f);
						this.levelLocked = true;
				} else {
						sprite.color = new Color(1f,1f,1f);
						this.levelLocked = false;
				}

		}

		public void LoadLevel()
		{
				if (levelLocked) {
						return;
				}

                Extra.manager.HideExtra();
				EveryPlayController.manager.StopRec ();
				// LoadLevelDel is passed to UIManager as a callback instead of loading the level
				// directly.
				UIManager.manager.LoadCustomLevel(new noParameters(LoadLevelDel));

		}

		public void LoadLevelDel(){
			LevelInfo.manager.LoadHighscoreLevel (this.levelId);
		}

		private void SetLevelInfo()
		{
				number.text = levelId+string.Empty;
		}
}
