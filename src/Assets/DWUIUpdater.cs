/*
 * A static hub of parameterless events for refreshing coin, skull, bullet, level and
 * level-progress displays. Each `Update*` method raises its event only when it has subscribers,
 * because an event with no handlers is a null delegate. `Reset` drops every subscriber at once.
 */
using UnityEngine;
using System;

public static class DWUIUpdater
{
	public static event Action updateCoinsEvent;
	public static event Action updateSkullsEvent;
	public static event Action updateBulletsEvent;
	public static event Action updateLevelEvent;
	public static event Action updateLevelProgressEvent;

	/// <summary>
	/// After this call, any view that still needs updates must subscribe again.
	/// </summary>
	public static void Reset()
	{
		updateCoinsEvent = null;
		updateSkullsEvent = null;
		updateBulletsEvent = null;
		updateLevelEvent = null;
		updateLevelProgressEvent = null;
	}

	public static void UpdateCoins()
	{
		if(updateCoinsEvent != null) {updateCoinsEvent();}
	}

	public static void UpdateSkulls()
	{
		if(updateSkullsEvent != null) {updateSkullsEvent();}
	}

	public static void UpdateBullets()
	{
		if(updateBulletsEvent != null) {updateBulletsEvent();}
	}

	public static void UpdateLevel()
	{
		if(updateLevelEvent != null) {updateLevelEvent();}
	}

	public static void UpdateLevelProgress()
	{
		if(updateLevelProgressEvent != null) {updateLevelProgressEvent();}
	}
}
