/*
 * Counts resets and finished levels in the player prefs and, when a count reaches its limit,
 * raises the ad offer through the LP_AdsMessager on the same object and starts again from zero;
 * with levelsPerAd 2, every second finished level raises it.
 */
using UnityEngine;

public class LP_AdsManager : MonoBehaviour {

    public static LP_AdsManager manager;

    public int resetsPerAd = 5;
    public int levelsPerAd = 2;

    void Awake () {
        manager = this;
    }

    public void IncreaseResetCount () {
        Count("adResetCount", resetsPerAd);
    }

    public void IncreaseFinishedLevelCount () {
        Count("adFinishedLevelCount", levelsPerAd);
    }

    // after the set number of times offer an ad and start counting again
    void Count (string key, int limit) {
        int count = PlayerPrefs.GetInt(key) + 1;
        if (count >= limit) {
            count = 0;
            GetComponent<LP_AdsMessager>().RaiseReclama();
        }
        PlayerPrefs.SetInt(key, count);
    }
}
