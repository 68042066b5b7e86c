/*
 * Holds one level's authored targets: optimal hits, optimal time and per-star time penalty.
 */
using UnityEngine;

[System.Serializable]
public class LevelConfig{

	public int optimalHits;
	public float optimalTime;
	public float timePerStarPenalty;
}
