/*
 * Keeps the clothing sets with their coin and skull, clip size and fire rate multipliers. It
 * tracks which sets are owned and which one is worn, and persists both through SecurePrefs as a
 * single string.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DWBruceClothing : MonoBehaviour
{
	private const string PREFS_KEY = "clothing";

	public sealed class ClothingSet
	{
		public readonly int id;
		public readonly float coinAndSkullMultiplier;
		public readonly float clipSizeMultiplayer;
		public readonly float fireRateMultiplier;

		public ClothingSet(int id, float coinAndSkullMultiplier, float clipSizeMultiplayer, float fireRateMultiplier)
		{
			this.id = id;
			this.coinAndSkullMultiplier = coinAndSkullMultiplier;
			this.clipSizeMultiplayer = clipSizeMultiplayer;
			this.fireRateMultiplier = fireRateMultiplier;
		}
	}

	/// <summary>
	/// Each set's array index equals its id, so sets[setID] finds set setID.
	/// </summary>
	private static readonly ClothingSet[] sets =
	{
		new ClothingSet(0, 1f, 1f, 1f),
		new ClothingSet(1, 1.1f, 1f, 1f),
		new ClothingSet(2, 1f, 1.25f, 1f),
		new ClothingSet(3, 1f, 1f, 1.1f),
		new ClothingSet(4, 1.2f, 1f, 1f),
		new ClothingSet(5, 1f, 1.5f, 1f),
		new ClothingSet(6, 1f, 1f, 1.2f),
		new ClothingSet(7, 1.3f, 1.25f, 1f),
		new ClothingSet(8, 1f, 1.25f, 1.3f),
		new ClothingSet(9, 1.5f, 1f, 1f),
		new ClothingSet(10, 1f, 1f, 1.4f),
		new ClothingSet(11, 1.5f, 1f, 1.25f),
		new ClothingSet(12, 1.5f, 1.5f, 1.5f),
	};

	public static ClothingSet equippedSet;
	public static readonly HashSet<int> ownedSetIDs = new HashSet<int>();

	public ClothingSet GetCurrent()
	{
		// When no set is worn it falls back to set 0, whose multipliers are all 1.
		return equippedSet ?? sets[0];
	}

	public static void Obtain(int setID)
	{
		ownedSetIDs.Add(setID);
		// Obtaining a set also equips it.
		equippedSet = sets[setID];
		Save();
	}

	public static void Load()
	{
		// Stored as "equipped;owned list", for example "3;1,3"; with no valid saved value, the
		// default "-1;" means none worn and none owned.
		string[] v = SecurePrefs.GetString(PREFS_KEY, "-1;").Split(';');
		int equipped = int.Parse(v[0]);
		equippedSet = equipped >= 0 ? sets[equipped] : null;
		ownedSetIDs.Clear();
		ownedSetIDs.UnionWith(v[1].Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries).Select(int.Parse));
	}

	private static void Save()
	{
		// Writes -1 when nothing is worn.
		SecurePrefs.SetString(PREFS_KEY, (equippedSet != null ? equippedSet.id : -1) + ";" + string.Join(",", ownedSetIDs));
	}
}
