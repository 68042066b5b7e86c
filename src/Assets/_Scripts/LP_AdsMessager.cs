/*
 * Shows the ad offer with the gem reward, and on acceptance asks AdNetwork for an ad whose
 * completion callback adds the reward to the gems; the offer closes either way.
 */
using UnityEngine;

public class LP_AdsMessager : MonoBehaviour {

    public LP_InterfataReclama reclama;
    public LP_Gems gems;
    public int gemReward = 10;

    public void RaiseReclama () {
        reclama.raisedFrom = gameObject;
        reclama.adValue.text = gemReward.ToString();
        NGUITools.SetActive(reclama.gameObject, true);
    }

    public void ActivateReclama () {
        AdNetwork.ShowAd(delegate () { gems.ModifyGemValue(gemReward); });
        reclama.Close();
    }

    public void DeclineReclama () {
        reclama.Close();
    }
}
