using UnityEngine;
using System.Text;

public class PersistentDataManager : MonoBehaviour {
    public static PersistentDataManager manager;

    LevelScore currentLevelScore;
    LevelScore loadedLevelScore;
    int levelUnlocked;
    int id;

    void Awake(){
        manager = this;
        if(PlayerPrefs.GetString("_scene_data", "false").Equals("false")){ // Check if first Run
            CreateBasicInfo();
            PlayerPrefs.Save();
        }
    }

    void Start(){
        levelUnlocked = PlayerPrefs.GetInt("level_unlocked", 1);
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
        
        currentLevelScore.levelOptimalStrokes = loadedLevelScore.levelOptimalStrokes = PlayerPrefs.GetInt(currentLevelScore.levelKey + "_optimal_strokes");
        loadedLevelScore.levelCurrentStrokes = PlayerPrefs.GetInt(currentLevelScore.levelKey + "_current_strokes");
        loadedLevelScore.levelOptimalTime = PlayerPrefs.GetFloat(currentLevelScore.levelKey + "_optimal_level_time");
        loadedLevelScore.levelPenaltyTime = PlayerPrefs.GetFloat(currentLevelScore.levelKey + "_penalty_level_time");
        levelUnlocked = PlayerPrefs.GetInt("level_unlocked", 1);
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
        string key = currentLevelScore.levelKey.Substring(6, currentLevelScore.levelKey.Length - "level_".Length);
        int.TryParse(key, out id);
        id++;
        
        currentLevelScore.levelTimeBonusStars = EndLevelWindow.manager.TimeStarsBonus;

        PlayerPrefs.SetInt("level_unlocked", (id > levelUnlocked) ? id : levelUnlocked);
        PlayerPrefs.SetInt(currentLevelScore.levelKey + "_optimal_strokes", currentLevelScore.levelOptimalStrokes);
        PlayerPrefs.SetInt(currentLevelScore.levelKey + "_current_strokes", currentLevelScore.levelCurrentStrokes);
        PlayerPrefs.SetInt(currentLevelScore.levelKey + "_time_stars_bonus", currentLevelScore.levelTimeBonusStars);
        PlayerPrefs.Save();
    }

    void CreateBasicInfo(){
        LevelConfigList configList = (Resources.Load("levelOptimalStrokes") as GameObject).GetComponent<LevelConfigList>();
        for(int i = 0; i < configList.configList.Length; i++){
            PlayerPrefs.SetInt("level_" + (i+1) + "_optimal_strokes", configList.configList[i].optimalHits);
            PlayerPrefs.SetInt("level_" + (i+1) + "_current_strokes", 0);
            PlayerPrefs.SetFloat("level_" + (i+1) + "_optimal_level_time", configList.configList[i].optimalTime);
            PlayerPrefs.SetFloat("level_" + (i+1) + "_penalty_level_time", configList.configList[i].timePerStarPenalty);
        }
        PlayerPrefs.SetString("_scene_data", "true");
        PlayerPrefs.SetInt("level_unlocked", 1);
    }

    public void ResetStrokes(){
        currentLevelScore.levelCurrentStrokes = 0;
        InGameLevelInfo.manager.CurrentStrokes = "0";
    }

    public void ResetGame(){
        ConfirmationPanel.manager.Show();
        ConfirmationPanel.manager.confirm.onClick.Add(new EventDelegate(this, "ConfirmReset"));
        ConfirmationPanel.manager.decline.onClick.Add(new EventDelegate(this, "DeclineReset"));
        OptionManager.manager.ChangeState(false);
    }

     	public void ConfirmReset() {
     		PlayerPrefs.DeleteAll();
     		CreateBasicInfo();
     		PlayerPrefs.SetInt("level_unlocked", 1);
     		levelUnlocked = 1;
     		SaveSounds();
     		PlayerPrefs.Save();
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
        PlayerPrefs.SetFloat("music_volume", SoundManager.manager.musicVolume);
        PlayerPrefs.SetFloat("fx_volume", SoundManager.manager.fxVolume);
    }

    public void LoadSounds(){
        SoundManager.manager.musicVolume = PlayerPrefs.GetFloat("music_volume", 0.5f);
        SoundManager.manager.fxVolume = PlayerPrefs.GetFloat("fx_volume", 0.5f);
        SoundManager.manager.UpdatePlayingSounds();
        OptionManager.manager.SetMusicVolume(SoundManager.manager.musicVolume);
        OptionManager.manager.SetFxVolume(SoundManager.manager.fxVolume);
    }
}
