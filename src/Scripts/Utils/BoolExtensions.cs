/// <summary>
/// Turns a bool into the character '1' or '0'.
/// </summary>
public static class BoolExtensions
{
	public static char ToBit(this bool value)
	{
		return value ? '1' : '0';
	}
}
