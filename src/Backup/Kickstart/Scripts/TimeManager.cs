/*
 * Returns Unity's Time.deltaTime unchanged through a static property.
 */
using UnityEngine;

public static class TimeManager
{
	public static float deltaTime
	{
		get { return Time.deltaTime; }
	}
}
