/*
 * Applies the equipped supports to a run. RunStarted spends one multicoins and one fast reload
 * from the player's stock, each only if equipped and in stock, keeps them active until Reset, and
 * saves once. Run and game events are passed on to whichever of the player's two support objects
 * exist, and the coin multiplier is the product of multicoins and the worn clothing set.
 */
using System;

public static class DWSupportManager {
	private const float MULTICOINS_FACTOR = 2f;

	private static bool multicoinsActive;
	private static bool fastReloadActive;

	public static float coinsMultiplier {
		get {
			// With multicoins active and a set whose coinAndSkullMultiplier is 1.5, the result is
			// 2 * 1.5 = 3; with neither, it is 1.
			float m = multicoinsActive ? MULTICOINS_FACTOR : 1f;
			if (DWBruceClothing.equippedSet != null) m *= DWBruceClothing.equippedSet.coinAndSkullMultiplier;
			return m;
		}
	}

	private static bool IsEquipped(SupportType type) {
		return DWEquipmentManager.firstSupportSlot == type || DWEquipmentManager.secondSupportSlot == type;
	}

	private static void Each(Action<DWSupport> action) {
		if (PlayerInfo.support1 != null) action(PlayerInfo.support1);
		if (PlayerInfo.support2 != null) action(PlayerInfo.support2);
	}

	public static bool InfiniteAmmo() {
		// Infinite ammo depends on try mode, a tutorial in progress or the minigun, not on any
		// support.
		return TryModeInfo.tryModeActive
			|| TutorialManager.currentState == TutorialState.InProgress
			|| Weapon.currentWeaponType == WeaponType.Minigun;
	}

	public static bool FastReloadActive() {
		return fastReloadActive;
	}

	public static int GetDefibrilatorAmount() {
		// The stock counts only while a defibrillator is equipped in either slot; otherwise the
		// amount is 0.
		return IsEquipped(SupportType.Defibrilator) ? PlayerInfo.defibrilatorAmount : 0;
	}

	public static void UseDefibrilator(int cost) {
		// With too few defibrillators, nothing is spent and the caller gets no sign of it.
		if (GetDefibrilatorAmount() < cost) return;
		PlayerInfo.defibrilatorAmount -= cost;
		PlayerInfo.Save();
	}

	public static void RunStarted() {
		multicoinsActive = IsEquipped(SupportType.Multicoins) && PlayerInfo.multicoinsAmount > 0;
		if (multicoinsActive) PlayerInfo.multicoinsAmount--;
		fastReloadActive = IsEquipped(SupportType.FastReload) && PlayerInfo.fastReloadAmount > 0;
		if (fastReloadActive) PlayerInfo.fastReloadAmount--;
		// One save covers both decrements.
		if (multicoinsActive || fastReloadActive) PlayerInfo.Save();
		Each(s => s.RunStart());
	}

	public static void Reset() {
		// Clears the active flags without giving back the items already spent.
		multicoinsActive = false;
		fastReloadActive = false;
		Each(s => s.Reset());
	}

	public static void Pause() { Each(s => s.Pause()); }
	public static void Unpause() { Each(s => s.Unpause()); }
	public static void Continue() { Each(s => s.Continue()); }
	public static void GameOver() { Each(s => s.GameOver()); }
	public static void Stop() { Each(s => s.Stop()); }

	public static void OutOfAmmo(BulletType bulletType) { Each(s => s.OutOfAmmo(bulletType)); }
	public static void ZombieCollided(DWEnemy zombie) { Each(s => s.ZombieCollided(zombie)); }
	/// <summary>
	/// Supports get null as the second argument of ZombieKilled.
	/// </summary>
	public static void ZombieKilled(DWEnemy zombie) { Each(s => s.ZombieKilled(zombie, null)); }
}
