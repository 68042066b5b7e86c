/*
 * Slides the extras panel vertically between y 0 and y 535 with per-frame lerps, and opens
 * external pages from its buttons. ShowExtra and HideExtra stop a running slide before starting
 * the other. Other menus reach it through the static manager.
 */
using System.Collections;
using UnityEngine;

public class Extra : MonoBehaviour {

	public static Extra manager;
	private const int showPos = 535;
	private Transform mTrans;

	private Vector3 position;

	void Awake () {
		manager = this;
		mTrans = transform;
	}

	public void HomePage(){
		Application.OpenURL ("http://www.studio.example/");
	}

	public void GoPro(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.blueprintpro");
	}

	public void ShowExtra(){
		StopAllCoroutines ();
		StartCoroutine (Show ());
	}

	public void HideExtra() {
		StopAllCoroutines ();
		StartCoroutine (Hide ());
	}

	private IEnumerator Show(){
		// Position is read again at each start, so an interrupted slide continues from where it
		// stopped, moving a quarter of the remaining distance per frame.
		position = mTrans.localPosition;
		while(!Mathf.Approximately(position.y,showPos)){
			position.y = Mathf.Lerp(position.y, showPos, 0.25f);
			mTrans.localPosition = position;
			yield return new WaitForEndOfFrame();
		}
	}

	private IEnumerator Hide(){
		position = mTrans.localPosition;
		while(!Mathf.Approximately(position.y,0f)){
			position.y = Mathf.Lerp(position.y, 0f, 0.25f);
			mTrans.localPosition = position;
			yield return new WaitForEndOfFrame();
		}
	}
}
