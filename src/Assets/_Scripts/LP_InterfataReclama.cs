/*
 * Ad prompt panel whose Yes and No buttons call the LP_AdsMessager on raisedFrom, which must be
 * set before a click. Close only deactivates the panel.
 */
using UnityEngine;

public class LP_InterfataReclama : MonoBehaviour {

    public UILabel adValue;
	public GameObject raisedFrom;
	
    void Start () {
	
	}
	
	void Update () {
	
	}

    public void Close () {
        NGUITools.SetActive(this.gameObject, false);
    }

    public void OnClickNo () {
		raisedFrom.GetComponent<LP_AdsMessager>().DeclineReclama();
    }

    public void OnClickYes () {
       	raisedFrom.GetComponent<LP_AdsMessager>().ActivateReclama();
    }
}
