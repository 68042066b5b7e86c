/*
 * Slides the recording popup horizontally between hidden x -600 and shown x -65 with per-frame
 * lerps. Show and Hide stop any running slide first, so only one animation moves it at a time.
 * Both animations do nothing while recording is disabled. Awake caches the position, and its y and
 * z are reused each time x is written.
 */
using System.Collections;
using UnityEngine;

public class EveryPlayTooglePopup : MonoBehaviour {

    public const int xHiddenValue = -600;
    public const int xShownValue = -65;

    public UIButton shareControl;

    private Transform mTrans;

    private float currentXValue;
    private Vector3 position;

    private void Awake(){
        mTrans = transform;
        position = mTrans.localPosition;
        currentXValue = position.x;
    }

    public void Show(){
        StopAllCoroutines ();
        StartCoroutine (ShowAnim ());
    }

    public void Hide(){
        StopAllCoroutines ();
        StartCoroutine (HideAnim ());
    }


    public void SetStateToShow() {
        gameObject.SetActive(true);
        // Jumps straight to the shown place without animating, and syncs currentXValue so a later
        // slide starts from here.
        position.x = currentXValue = xShownValue;
        mTrans.localPosition = position;
    }

    private IEnumerator ShowAnim(){
        if (!EveryPlayController.manager.RecordingEnabled) {
            yield break;
        }
        // Each frame covers 25% of the remaining gap; starting from -600, the first step gives
        // -600 + 0.25 * 535 = -466.25.
        while (!Mathf.Approximately (currentXValue, xShownValue)) {
            currentXValue = Mathf.Lerp (currentXValue, xShownValue,0.25f);
            position.x = currentXValue;
            mTrans.localPosition = position;
            yield return new WaitForEndOfFrame();
        }
    }
    
    private IEnumerator HideAnim(){
        if (!EveryPlayController.manager.RecordingEnabled) {
            yield break;
        }
        // HideAnim starts from the transform's actual x, not from the cached value.
        currentXValue = mTrans.localPosition.x;
        while (!Mathf.Approximately (currentXValue, xHiddenValue)) {
            currentXValue = Mathf.Lerp (currentXValue, xHiddenValue,0.25f);
            position.x = currentXValue;
            mTrans.localPosition = position;
            yield return new WaitForEndOfFrame();
        }
    }

    public void StopAllCorouts(){
        StopAllCoroutines ();
    }
}
