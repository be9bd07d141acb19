/// <summary>
/// Four movement directions: two sideways, forward and backward.
/// </summary>
public enum Direction
{
	Left,
	Right,
	Forward,
	Backward
}
