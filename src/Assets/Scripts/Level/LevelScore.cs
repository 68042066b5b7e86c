/*
 * Serializable record of one level's strokes, time bonus stars and times, keyed by levelKey; the
 * constructor sets only the key.
 */
using UnityEngine;

[System.Serializable]
public class LevelScore {

    public string levelKey;
    public int levelOptimalStrokes;
    public int levelCurrentStrokes;
    public int levelTimeBonusStars;
    public float levelOptimalTime;
    public float levelPenaltyTime;
    
    public LevelScore(string levelKey){
        this.levelKey = levelKey;
    }
}
