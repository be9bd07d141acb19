/*
 * Keeps up to 10 energy, regaining one every 600 seconds counted from lastRefill, unless energy is
 * endless. Refill runs lazily from the getters and AddEnergy, and each change is saved through
 * SecurePrefs as "energy;ticks;flag".
 */
using System;

public static class DWEnergyManager
{
	private const string PREFS_KEY = "energy";
	private const int MAX_ENERGY = 10;
	private const int REFILL_SECONDS = 600;

	private static int _energy = MAX_ENERGY;
	private static DateTime lastRefill = DateTime.UtcNow;
	private static bool endless;

	public static int energy
	{
		get
		{
			Refill();
			return _energy;
		}
	}

	public static TimeSpan timeUntilRefill
	{
		get
		{
			Refill();
			if (_energy >= MAX_ENERGY) return TimeSpan.Zero;
			TimeSpan left = lastRefill.AddSeconds(REFILL_SECONDS) - DateTime.UtcNow;
			return left > TimeSpan.Zero ? left : TimeSpan.Zero;
		}
	}

	public static bool CanUseEnergy(int amount)
	{
		return endless || energy >= amount;
	}

	public static bool TryUseEnergy(int amount)
	{
		if (!CanUseEnergy(amount)) return false;
		if (endless) return true;
		// A full bar has no refill clock running, so the first use starts it now.
		if (_energy >= MAX_ENERGY) lastRefill = DateTime.UtcNow;
		_energy -= amount;
		Save();
		return true;
	}

	public static void AddEnergy(int amount)
	{
		Refill();
		// This can push energy above 10; Refill then does nothing until it drops below again.
		_energy += amount;
		Save();
	}

	public static void MakeEndless()
	{
		endless = true;
		Save();
	}

	private static void Refill()
	{
		if (_energy >= MAX_ENERGY) return;
		// Energy 7 with 1500 s since lastRefill gives 2 refills: energy becomes 9 and lastRefill
		// moves 1200 s forward, keeping the 300 s already earned.
		int refills = (int)((DateTime.UtcNow - lastRefill).TotalSeconds / REFILL_SECONDS);
		if (refills <= 0) return;
		_energy = Math.Min(MAX_ENERGY, _energy + refills);
		lastRefill = lastRefill.AddSeconds(refills * REFILL_SECONDS);
		Save();
	}

	public static void Load()
	{
		string[] v = SecurePrefs.GetString(PREFS_KEY, MAX_ENERGY + ";" + DateTime.UtcNow.Ticks + ";0").Split(';');
		_energy = int.Parse(v[0]);
		lastRefill = new DateTime(long.Parse(v[1]), DateTimeKind.Utc);
		endless = v[2] == "1";
	}

	private static void Save()
	{
		SecurePrefs.SetString(PREFS_KEY, _energy + ";" + lastRefill.Ticks + ";" + (endless ? "1" : "0"));
	}
}
