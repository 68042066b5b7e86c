/*
 * Write-only properties that push HUD text into three labels; the stroke setters add a singular or
 * plural noun.
 */
using UnityEngine;

public class InGameLevelInfo : MonoBehaviour
{

    public static InGameLevelInfo manager;

    public UILabel levelInfo;
    public UILabel currentStrokes;
    public UILabel optimalStrokes;

    public string LevelInfo
    {
        set { levelInfo.text = value; }
    }

    public string CurrentStrokes
    {
        // Only the exact string "1" takes the singular: "1" becomes "1 Stroke" and "0" becomes "0
        // Strokes".
        set { currentStrokes.text = value + (value.Equals("1") ? " Stroke" : " Strokes"); }
    }

    public string OptimalStrokes
    {
        set { optimalStrokes.text = value + (value.Equals("1") ? " Optimal Stroke" : " Optimal Strokes"); }
    }

    void Awake()
    {
        manager = this;
    }
}
