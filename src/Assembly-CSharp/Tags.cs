/*
 * Collects tag names as constants; each value equals its field name, so renaming one means
 * changing both.
 */
using UnityEngine;

public class Tags {
	
	public const string GroundCollision="GroundCollision";
	public const string Spike="Spike";
	public const string ZeroGravityZone="ZeroGravityZone";
	public const string Objective="Objective";
	public const string Player="Player";
	public const string Portal="Portal";
	public const string WallCollision="WallCollision";
	public const string WallPathPrediction="WallPathPrediction";
}
