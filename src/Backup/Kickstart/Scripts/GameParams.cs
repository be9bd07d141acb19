/*
 * Shared road settings: the lane width, and a random street length of 5 to 9 segments.
 */
using UnityEngine;

public static class GameParams
{
	private const int MIN_STREET_LENGTH = 5;
	private const int MAX_STREET_LENGTH = 9;

	public static float laneWidth = 12;

	public static int GetRandomStreetLength()
	{
		return Random.Range(MIN_STREET_LENGTH, MAX_STREET_LENGTH + 1);
	}
}
