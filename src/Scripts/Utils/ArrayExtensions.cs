/// <summary>
/// Formats an array as "[a, b]", or "null" when it is null.
/// </summary>
public static class ArrayExtensions
{
	public static string ToPrintableString<T>(this T[] array)
	{
		return array == null ? "null" : "[" + string.Join(", ", array) + "]";
	}
}
