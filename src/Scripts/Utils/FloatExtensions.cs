/// <summary>
/// Rounds a float down to an int, so -1.5 gives -2.
/// </summary>
public static class FloatExtensions
{
	public static int ToFloorInt(this float value)
	{
		return (int)System.Math.Floor(value);
	}
}
