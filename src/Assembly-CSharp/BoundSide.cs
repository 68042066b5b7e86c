/// <summary>
/// Which side a SceneBounds object is set to through its myBoundSide field.
/// </summary>
public enum BoundSide {
	Left,
	Right,
	Top
}
