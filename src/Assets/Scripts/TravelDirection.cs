//which side of a portal the player may come out of
public enum TravelDirection {
	Forward,
	Backward,
	/// <summary>
	/// The player may come out of either side.
	/// </summary>
	Both
}
