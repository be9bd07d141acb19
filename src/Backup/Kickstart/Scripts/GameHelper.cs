/// <summary>
/// Scores coins plus distance, doubled when doublePoints is set.
/// </summary>
public static class GameHelper
{
	public static int CalcPoints(int coins, int distance, bool doublePoints)
	{
		int points = coins + distance;
		return doublePoints ? points * 2 : points;
	}
}
