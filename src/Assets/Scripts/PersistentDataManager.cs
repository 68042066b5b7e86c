/*
 * Stores level progress and volume settings in PlayerPrefs, under keys built from a level key plus
 * a tag. On first run it seeds each level's optimal strokes, times and penalty from the
 * levelOptimalStrokes resource. During play it keeps two LevelScore objects: one read from prefs
 * and one counting this run's strokes. GetCurrentLevelScore must be called before Stroke, the
 * stroke properties or SaveCurrentLevelScore. It also drives the reset-game confirmation, and
 * loads and saves volumes through SoundManager and OptionManager.
 */
using UnityEngine;
using System.Text;

public class PersistentDataManager : MonoBehaviour {
    public static PersistentDataManager manager;

    /// <summary>
    /// This run's score: its optimal strokes are copied from prefs and its current strokes start at
    /// 0.
    /// </summary>
    LevelScore currentLevelScore;
    /// <summary>
    /// The saved record for the level, read from prefs; it backs the OptimalStrokes,
    /// OptimalLevelTime and PenaltyLevelTime properties.
    /// </summary>
    LevelScore loadedLevelScore;
    int levelUnlocked;
    int id;

    void Awake(){
        manager = this;
        // A missing key reads as "false", so a fresh install or a wiped store seeds the defaults.
        if(PlayerPrefs.GetString(PlayerPrefsTags.hasSceneData, "false").Equals("false")){ // Check if first Run
            CreateBasicInfo();
            PlayerPrefs.Save();
        }
    }

    void Start(){
        levelUnlocked = PlayerPrefs.GetInt(PlayerPrefsTags.levelUnlocked, 1);
        LoadSounds();
    }

    public int LevelUnlocked{get{return levelUnlocked;}}
    public int CurrentStrokes{get{return currentLevelScore.levelCurrentStrokes;}}
    public int OptimalStrokes{get{return loadedLevelScore.levelOptimalStrokes;}}
    public float OptimalLevelTime{get{return loadedLevelScore.levelOptimalTime;}}
    public float PenaltyLevelTime{get{return loadedLevelScore.levelPenaltyTime;}}

    public void Stroke(){
        currentLevelScore.levelCurrentStrokes++;
        InGameLevelInfo.manager.CurrentStrokes = "" + currentLevelScore.levelCurrentStrokes;
    }

    public void GetCurrentLevelScore(string levelKey){
        currentLevelScore = new LevelScore(levelKey);
        loadedLevelScore = new LevelScore(levelKey);
        
        // Both scores share the saved optimal stroke count; only the loaded one gets the saved
        // strokes and times.
        currentLevelScore.levelOptimalStrokes = loadedLevelScore.levelOptimalStrokes = PlayerPrefs.GetInt(currentLevelScore.levelKey + PlayerPrefsTags.optimalStrokesTag);
        loadedLevelScore.levelCurrentStrokes = PlayerPrefs.GetInt(currentLevelScore.levelKey + PlayerPrefsTags.currentStrokesTag);
        loadedLevelScore.levelOptimalTime = PlayerPrefs.GetFloat(currentLevelScore.levelKey + PlayerPrefsTags.optimalLevelTime);
        loadedLevelScore.levelPenaltyTime = PlayerPrefs.GetFloat(currentLevelScore.levelKey + PlayerPrefsTags.penaltyLevelTime);
        // Re-read here so any unlock saved since Start is picked up.
        levelUnlocked = PlayerPrefs.GetInt(PlayerPrefsTags.levelUnlocked, 1);
        ShowCurrentLevelScore();
    }

    public void ShowCurrentLevelScore(){
        if(currentLevelScore == null) {
            return;
        }
        InGameLevelInfo.manager.LevelInfo = "Level " + LevelInfo.manager.currentLevel;
        InGameLevelInfo.manager.OptimalStrokes = "" + currentLevelScore.levelOptimalStrokes;
        InGameLevelInfo.manager.CurrentStrokes =  "0";
    }

    public void SaveCurrentLevelScore(){
        // Strips the six-character "level_" prefix: "level_12" gives "12", so id becomes 13 after
        // the increment below.
        string key = currentLevelScore.levelKey.Substring(6, currentLevelScore.levelKey.Length - "level_".Length);
        int.TryParse(key, out id);
        id++;
        
        currentLevelScore.levelTimeBonusStars = EndLevelWindow.manager.TimeStarsBonus;

        // Unlocks the next level but never lowers the stored unlock: with levelUnlocked 20 and id
        // 13, 20 stays.
        PlayerPrefs.SetInt(PlayerPrefsTags.levelUnlocked, (id > levelUnlocked) ? id : levelUnlocked);
        PlayerPrefs.SetInt(currentLevelScore.levelKey + PlayerPrefsTags.optimalStrokesTag, currentLevelScore.levelOptimalStrokes);
        // Writes this run's stroke count as the level's stored strokes.
        PlayerPrefs.SetInt(currentLevelScore.levelKey + PlayerPrefsTags.currentStrokesTag, currentLevelScore.levelCurrentStrokes);
        PlayerPrefs.SetInt(currentLevelScore.levelKey + PlayerPrefsTags.timeStarBonus, currentLevelScore.levelTimeBonusStars);
        PlayerPrefs.Save();
    }

    void CreateBasicInfo(){
        LevelConfigList configList = (Resources.Load("levelOptimalStrokes") as GameObject).GetComponent<LevelConfigList>();
        for(int i = 0; i < configList.configList.Length; i++){
            // Config index i maps to level i+1, so configList[0] seeds the "level_1" keys.
            PlayerPrefs.SetInt("level_" + (i+1) + PlayerPrefsTags.optimalStrokesTag, configList.configList[i].optimalHits);
            PlayerPrefs.SetInt("level_" + (i+1) + PlayerPrefsTags.currentStrokesTag, 0);
            PlayerPrefs.SetFloat("level_" + (i+1) + PlayerPrefsTags.optimalLevelTime, configList.configList[i].optimalTime);
            PlayerPrefs.SetFloat("level_" + (i+1) + PlayerPrefsTags.penaltyLevelTime, configList.configList[i].timePerStarPenalty);
        }
        PlayerPrefs.SetString(PlayerPrefsTags.hasSceneData, "true");
        PlayerPrefs.SetInt(PlayerPrefsTags.levelUnlocked, 1);
    }

    public void ResetStrokes(){
        currentLevelScore.levelCurrentStrokes = 0;
        InGameLevelInfo.manager.CurrentStrokes = "0";
    }

    public void ResetGame(){
        ConfirmationPanel.manager.Show();
        // Handlers are added by method name on this component, and the options panel stays
        // disabled until one of them runs.
        ConfirmationPanel.manager.confirm.onClick.Add(new EventDelegate(this, "ConfirmReset"));
        ConfirmationPanel.manager.decline.onClick.Add(new EventDelegate(this, "DeclineReset"));
        OptionManager.manager.ChangeState(false);
    }

     	public void ConfirmReset() {
     		// DeleteAll also drops the volume settings, which SaveSounds writes back below from
     		// SoundManager's current values.
     		PlayerPrefs.DeleteAll();
     		CreateBasicInfo();
     		PlayerPrefs.SetInt(PlayerPrefsTags.levelUnlocked, 1);
     		levelUnlocked = 1;
     		SaveSounds();
     		PlayerPrefs.Save();
     		// Only outside the main menu is the player sent back to level 1.
     		if(!SceneControl.manager.MainMenuScene){
     			LevelInfo.manager.RestartLevels();
     		}
     		HighScore.manager.ReloadScores();
     		ConfirmationPanel.manager.Hide();
     		OptionManager.manager.ChangeState(true);
        }

    public void DeclineReset(){
        ConfirmationPanel.manager.Hide();
        OptionManager.manager.ChangeState(true);
    }

    public void SaveSounds(){
        PlayerPrefs.SetFloat(PlayerPrefsTags.musicVolume, SoundManager.manager.musicVolume);
        PlayerPrefs.SetFloat(PlayerPrefsTags.fxVolume, SoundManager.manager.fxVolume);
    }

    public void LoadSounds(){
        // Volumes default to 0.5 when never saved, and are then pushed to playing sounds and to
        // OptionManager.
        SoundManager.manager.musicVolume = PlayerPrefs.GetFloat(PlayerPrefsTags.musicVolume, 0.5f);
        SoundManager.manager.fxVolume = PlayerPrefs.GetFloat(PlayerPrefsTags.fxVolume, 0.5f);
        SoundManager.manager.UpdatePlayingSounds();
        OptionManager.manager.SetMusicVolume(SoundManager.manager.musicVolume);
        OptionManager.manager.SetFxVolume(SoundManager.manager.fxVolume);
    }
}
