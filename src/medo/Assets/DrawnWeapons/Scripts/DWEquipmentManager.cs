/*
 * Static store of the player's loadout: two weapon slots, one ammo type and two support slots. It
 * also records whether each second slot is unlocked permanently or until a UTC time. Public
 * getters apply overrides on top of the stored values: try mode and the tutorial for the first
 * weapon, try mode for ammo, and a locked second slot reads as None. Load and Save move everything
 * through one semicolon-separated string in SecurePrefs. The Equip and Enable methods do not save,
 * so callers call Save afterwards, whereas the timed enables save by themselves.
 */
using System;
using System.Linq;
using System.Text;
using UnityEngine;

public static class DWEquipmentManager
{
    public const int LOW_AMMO_WARNING_AMOUNT = 50;

    const string EQUIPMENT_PREFS_KEY = "eq_prefs_key";

    /// <summary>
    /// Raised after the ammo type changes and after every Load, so listeners can refresh.
    /// </summary>
    public static event Action bulletChangeEvent;

    // Weapons
    static WeaponType _firstWeaponSlot;
    static WeaponType _secondWeaponSlot;
    static bool _wep2slotEnabled = false;
    /// <summary>
    /// DateTime.MinValue is already in the past, so the timed unlock starts inactive.
    /// </summary>
    static DateTime _wep2slotTimedEnableUntil = DateTime.MinValue;
    public static WeaponType firstWeaponSlot {
        get {
            // Try mode takes precedence over the tutorial, which takes precedence over the
            // player's choice.
            if (TryModeInfo.tryModeActive && TryModeInfo.weaponTested != WeaponType.None) {
                return TryModeInfo.weaponTested;
            }
            if (TutorialManager.currentState == TutorialState.InProgress) {
                return WeaponType.Weapon7; // LMG in pause tutorial
            }
            return _firstWeaponSlot;
        }
    }
    public static WeaponType secondWeaponSlot {
        get {
            // Locking only hides the stored weapon: _secondWeaponSlot keeps its value and
            // reappears once either unlock is active again.
            if (isSecondWeaponSlotEnabled() || isSecondWeaponSlotTimeEnabled()) {
                return _secondWeaponSlot;
            }
            return WeaponType.None;
        }
    }

    // Ammo
    static BulletType _bulletSlot = BulletType.Basic;
    public static BulletType bulletSlot {
        get {
            if (TryModeInfo.tryModeActive && TryModeInfo.bulletTested != BulletType.None) {
                return TryModeInfo.bulletTested;
            }
            return _bulletSlot;
        }
    }

    // Support
    static SupportType _firstSupportSlot = SupportType.None;
    static SupportType _secondSupportSlot = SupportType.None;
    static bool _support2slotEnabled = false;
    static DateTime _support2slotTimedEnableUntil = DateTime.MinValue;

    public static SupportType firstSupportSlot {
        get {
            return _firstSupportSlot;
        }
    }
    public static SupportType secondSupportSlot {
        get {
            if (isSecondSupportSlotEnabled() || isSecondSupportSlotTimeEnabled()) {
                return _secondSupportSlot;
            }
            return SupportType.None;
        }
    }

    public static bool EquipFirstWeapon(WeaponType weapon)
    {
        bool possible = true;
        if (possible) {
            _firstWeaponSlot = weapon;
            return true;
        }
        return false;
    }

    public static bool EquipSecondWeapon(WeaponType weapon)
    {
        bool unlockedInventory = true;
        bool computedSlot2Enabled = true;
        if (unlockedInventory && computedSlot2Enabled) {
            _secondWeaponSlot = weapon;
            return true;
        }
        return false;
    }

    public static bool EquipAmmo(BulletType ammo)
    {
        bool unlocked = true;
        if (unlocked) {
            _bulletSlot = ammo;
            if (bulletChangeEvent != null) {
                bulletChangeEvent();
            }
            return true;
        }
        return false;
    }

    public static bool EquipFirstSupport(SupportType support)
    {
        bool unlocked = true;
        if (unlocked) {
            _firstSupportSlot = support;
            return true;
        }
        return false;
    }

    public static bool EquipSecondSupport(SupportType support)
    {
        bool unlocked = true;
        bool computedSlot2Enabled = true;
        if (unlocked && computedSlot2Enabled) {
            _secondSupportSlot = support;
            return true;
        }
        return false;
    }

    public static bool isSecondWeaponSlotEnabled()
    {
        return _wep2slotEnabled;
    }

    public static bool isSecondSupportSlotEnabled()
    {
        return _support2slotEnabled;
    }

    public static bool isSecondWeaponSlotTimeEnabled()
    {
        // Compares with UTC now; e.g. an expiry set 86400 seconds in the future turns false once a
        // day has passed.
        return DateTime.UtcNow < _wep2slotTimedEnableUntil;
    }

    public static bool isSecondSupportSlotTimeEnabled()
    {
        return DateTime.UtcNow < _support2slotTimedEnableUntil;
    }

    public static TimeSpan secondWeaponSlotTimeLeft()
    {
        TimeSpan left = _wep2slotTimedEnableUntil - DateTime.UtcNow;
        // Clamped so an expired or never-set unlock returns zero instead of a negative span.
        return left > TimeSpan.Zero ? left : TimeSpan.Zero;
    }

    public static TimeSpan secondSupportSlotTimeLeft()
    {
        TimeSpan left = _support2slotTimedEnableUntil - DateTime.UtcNow;
        return left > TimeSpan.Zero ? left : TimeSpan.Zero;
    }

    public static void EnableSecondWeaponSlot()
    {
        _wep2slotEnabled = true;
        // Buying the slot also resets the stored second weapon to None; nothing is saved here.
        _secondWeaponSlot = WeaponType.None;
    }

    public static void EnableSecondSupportSlot()
    {
        _support2slotEnabled = true;
        _secondSupportSlot = SupportType.None;
    }

    public static void TimedEnableSecondWeaponSlot(int timeInSeconds)
    {
        if (!isSecondWeaponSlotTimeEnabled()) // do not override someone else's timespan or piggy back onto existing timespan
        {
            // E.g. 86400 seconds gives an expiry one day after the call; it is saved at once so it
            // survives a restart.
            _wep2slotTimedEnableUntil = DateTime.UtcNow.AddSeconds(timeInSeconds);
            Save();
        }
    }

    public static void TimedEnableSecondSupportSlot(int timeInSeconds)
    {
        if (!isSecondSupportSlotTimeEnabled()) // do not override someone else's timespan or piggy back onto existing timespan
        {
            _support2slotTimedEnableUntil = DateTime.UtcNow.AddSeconds(timeInSeconds);
            Save();
        }
    }

    public static void Load()
    {
        try {
            // WEP2_EN; SUP2_EN; WEP_DATE; SUP_DATE; WEP1; WEP2; BULLET; SUP1; SUP2; 
            string[] data = SecurePrefs.GetString(EQUIPMENT_PREFS_KEY, "0;0;0;0;0;999;10;999;999").Split(';');
            _wep2slotEnabled = int.Parse(data[0]) != 0;
            _support2slotEnabled = int.Parse(data[1]) != 0;
            long wepTime = long.Parse(data[2]);
            long supTime = long.Parse(data[3]);
            // FromBinary reverses the ToBinary written by Save. A stored 0 yields a time at tick
            // zero, which is in the past, so the timed unlock is off.
            _wep2slotTimedEnableUntil = DateTime.FromBinary(wepTime);
            _support2slotTimedEnableUntil = DateTime.FromBinary(supTime);
            _firstWeaponSlot = (WeaponType)int.Parse(data[4]);
            _secondWeaponSlot = (WeaponType)int.Parse(data[5]);
            _bulletSlot = (BulletType)int.Parse(data[6]);
            _firstSupportSlot = (SupportType)int.Parse(data[7]);
            _secondSupportSlot = (SupportType)int.Parse(data[8]);
        } catch (Exception) {
            Global.SafeClearPrefs();
        }
        // Fires even after a failed load.
        if (bulletChangeEvent != null) {
            bulletChangeEvent();
        }
    }

    public static void Save()
    {
        StringBuilder sb = new StringBuilder();
        // Fields must be written in exactly the order Load reads them.
        sb.Append(_wep2slotEnabled.ToBit()).Append(';');
        sb.Append(_support2slotEnabled.ToBit()).Append(';');
        sb.Append(_wep2slotTimedEnableUntil.ToBinary()).Append(';');
        sb.Append(_support2slotTimedEnableUntil.ToBinary()).Append(';');
        sb.Append((int)_firstWeaponSlot).Append(';');
        sb.Append((int)_secondWeaponSlot).Append(';');
        // None and Unlimited are both stored as None's value, so an Unlimited ammo choice reloads
        // as None.
        if (_bulletSlot == BulletType.None) sb.Append((int)BulletType.None).Append(';');
        else if (_bulletSlot == BulletType.Unlimited) sb.Append((int)BulletType.None).Append(';');
        else sb.Append((int)_bulletSlot).Append(';');

        sb.Append((int)_firstSupportSlot).Append(';');
        sb.Append((int)_secondSupportSlot).Append(';');
        SecurePrefs.SetString(EQUIPMENT_PREFS_KEY, sb.ToString());
        // Writes the modified prefs to disk now rather than waiting for application exit.
        PlayerPrefs.Save();
    }
}
