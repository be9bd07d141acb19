/*
 * Holds the audio, auto-buy and graphics quality settings in static fields, which Load reads from
 * PlayerPrefs and every setter writes back in full.
 */
using System;
using UnityEngine;

public static class DWSettings
{
	public enum Quality
	{
		Low,
		Medium,
		High
	}

	/// <summary>
	/// Raised only by the graphics setter, after saving.
	/// </summary>
	public static event Action qualityChangedEvent;

	private static bool _music_on = true;
	private static bool _sfx_on = true;
	private static float _music_volume = 0.7f;
	private static float _sfx_volume = 1f;
	private static bool _autoBuyAmmo = true;
	private static Quality _graphics = Quality.High;

	public static bool music_on { get { return _music_on; } set { _music_on = value; Save(); } }
	public static bool sfx_on { get { return _sfx_on; } set { _sfx_on = value; Save(); } }
	public static float music_volume { get { return _music_volume; } set { _music_volume = value; Save(); } }
	public static float sfx_volume { get { return _sfx_volume; } set { _sfx_volume = value; Save(); } }
	public static bool autoBuyAmmo { get { return _autoBuyAmmo; } set { _autoBuyAmmo = value; Save(); } }

	public static Quality graphics
	{
		get { return _graphics; }
		set
		{
			_graphics = value;
			Save();
			// Listeners run after the new value is stored and saved, so they read the new quality.
			if (qualityChangedEvent != null) qualityChangedEvent();
		}
	}

	public static void Load()
	{
		// Booleans are stored as 1 or 0, and a missing key counts as on.
		_music_on = PlayerPrefs.GetInt("settings.music_on", 1) != 0;
		_sfx_on = PlayerPrefs.GetInt("settings.sfx_on", 1) != 0;
		// The floats fall back to the current field values, so the defaults are 0.7 and 1 before
		// any load.
		_music_volume = PlayerPrefs.GetFloat("settings.music_volume", _music_volume);
		_sfx_volume = PlayerPrefs.GetFloat("settings.sfx_volume", _sfx_volume);
		_autoBuyAmmo = PlayerPrefs.GetInt("settings.autobuy", 1) != 0;
		_graphics = (Quality)PlayerPrefs.GetInt("settings.graphics", (int)_graphics);
	}

	/// <summary>
	/// Every setter writes all six keys, not only the one that changed, and then flushes to disk.
	/// </summary>
	private static void Save()
	{
		PlayerPrefs.SetInt("settings.music_on", _music_on ? 1 : 0);
		PlayerPrefs.SetInt("settings.sfx_on", _sfx_on ? 1 : 0);
		PlayerPrefs.SetFloat("settings.music_volume", _music_volume);
		PlayerPrefs.SetFloat("settings.sfx_volume", _sfx_volume);
		PlayerPrefs.SetInt("settings.autobuy", _autoBuyAmmo ? 1 : 0);
		PlayerPrefs.SetInt("settings.graphics", (int)_graphics);
		PlayerPrefs.Save();
	}
}
