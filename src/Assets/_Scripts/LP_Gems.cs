/*
 * Keeps a gem total saved in PlayerPrefs under "playerGems" and shows it on a UILabel; Start
 * creates the key at zero if it is missing, and each change adds a delta to the saved total.
 */
using UnityEngine;


public class LP_Gems : MonoBehaviour {

    int currentGems;
    int gemsValue;

    public UILabel gemLabel;


    void Start () {
        InitializeGems();
    }
	
	void InitializeGems () {
        if (!PlayerPrefs.HasKey("playerGems"))
            PlayerPrefs.SetInt("playerGems", 0);

        UpdateGemInterface(PlayerPrefs.GetInt("playerGems"));
    }

    public void ModifyGemValue (int value) {
        // Rereads the saved total instead of the field, so any other writes to the key are
        // included.
        currentGems = PlayerPrefs.GetInt("playerGems");
        gemsValue = currentGems + value;

        UpdateGemInterface(gemsValue);
        PlayerPrefs.SetInt("playerGems", gemsValue);
    }

    public void UpdateGemInterface (int value) {
        gemLabel.text = value.ToString();
    }
}
