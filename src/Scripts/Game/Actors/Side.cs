/// <summary>
/// Three sideways positions: Left, Middle, Right, valued 0 to 2.
/// </summary>
public enum Side
{
	Left,
	Middle,
	Right
}
