/*
 * Ages all trail points together. Every live point sits in one static list, and the first Update
 * each frame advances them all, while LateUpdate re-arms this for the next frame. Initialize must
 * run before a point is tracked, and expired points go back to their TrailMaker.
 */
using UnityEngine;

/// <summary>
/// Trail point that fades and shrinks over its creator's lifetime - visual only
/// </summary>
public class TrailPoint : MonoBehaviour {

    private static System.Collections.Generic.List<TrailPoint> points;
    /// <summary>
    /// Set by the first point's Update each frame so the other points skip; cleared in LateUpdate.
    /// </summary>
    private static bool updateCalled = false;
    public TrailMaker myCreator;
    public float scale;
    float currentTime;
    tk2dSprite mySprite;
    Color spriteColor;

    void Awake(){
        mySprite = transform.GetComponentInChildren<tk2dSprite>();
        if(points == null) points = new System.Collections.Generic.List<TrailPoint>();
        
    }

    void Update(){
        if(!updateCalled){
            RunUpdate();
        }else{
            return;
        }
    }

    static void RunUpdate(){
        updateCalled = true;
        // While the game is paused, nothing ages or fades.
        if(!TimeManager.manager.GamePaused){
            for(int i = 0; i < points.Count; i++){
                 if(points[i] != null){
                    if(points[i].currentTime > 0){
                        points[i].currentTime -= Time.deltaTime;
                        points[i].spriteColor = points[i].mySprite.color;
                        // Alpha and scale follow the remaining fraction: lifeTime 1 with 0.25 left
                        // gives alpha 0.25 and a quarter of scale.
                        points[i].spriteColor.a = points[i].currentTime/points[i].myCreator.lifeTime;
                        points[i].mySprite.color = points[i].spriteColor;
                        points[i].mySprite.scale = Vector3.one * points[i].scale * points[i].currentTime/points[i].myCreator.lifeTime;
                    }else{
                        points[i].myCreator.StoreOldPoint(points[i]);
                        points.Remove(points[i]);
                        // Steps back so the element shifted into this slot is not skipped.
                        i--;
                    }
                }else{
                    points.RemoveAt(i);
                    i--;
                }
            }
        }
    }

    void LateUpdate(){
        updateCalled = false;
    }

    public void Initialize(TrailMaker parent){
        myCreator = parent;
        currentTime = myCreator.lifeTime;
        mySprite.scale = Vector3.one* scale;
        points.Add(this);
    }
}
