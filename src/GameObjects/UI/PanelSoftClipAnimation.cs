/*
 * Sweeps an NGUI panel's clip offset from startX to endX at speed units per second. It then idles
 * for a random time between minWaitTime and maxWaitTime and restarts from startX.
 */
using UnityEngine;

public class PanelSoftClipAnimation : MonoBehaviour
{
    public float startX;
    public float endX;
    public float minWaitTime;
    public float maxWaitTime;
    public float speed;
    public bool isActive;

    public float waitTime;
    public float cx;

    private UIPanel panel;

    private Vector2 position;

    void Start()
    {
        panel = GetComponent<UIPanel>();
    }

    void Update()
    {
        if (isActive)
        {
            cx = Mathf.MoveTowards(cx, endX, speed * Time.deltaTime);
            panel.clipOffset = new Vector2(cx, 0);

            // MoveTowards lands exactly on endX, which ends the sweep and draws a new wait time.
            if (cx >= endX)
            {
                waitTime = Random.Range(minWaitTime, maxWaitTime);
                isActive = false;
            }

            return;
        }

        // waitTime counts down while idle, so a value of 0 or less starts a sweep on the next
        // frame, jumping back to startX.
        if (waitTime <= 0)
        {
            isActive = true;
            cx = startX;
        }
        waitTime -= Time.deltaTime;
    }
}
