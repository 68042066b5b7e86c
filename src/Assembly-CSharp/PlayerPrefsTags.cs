/*
 * Collects constant key strings in one class, so every reader and writer spells each key
 * identically.
 */
using UnityEngine;

public class PlayerPrefsTags {
	/// <summary>
	/// The first six values start with an underscore; the last five do not.
	/// </summary>
	public const string optimalStrokesTag="_optimal_strokes";
	public const string currentStrokesTag="_current_strokes";
    public const string timeStarBonus="_time_stars_bonus";
	public const string optimalLevelTime="_optimal_level_time";
	public const string penaltyLevelTime="_penalty_level_time";
	public const string hasSceneData="_scene_data";
	public const string levelUnlocked="level_unlocked";
	public const string musicVolume="music_volume";
	public const string fxVolume="fx_volume";
	public const string recordKey="record_pref";
    public const string lastPlayedLevel="last_level";
}
