/*
 * Persistent singleton holding sprite references set in the inspector. Its lookup methods map
 * weapon, ammo, support, powerup and reward types to the matching sprite. Awake keeps the first
 * instance alive across scene loads and destroys any later copy, so callers reach it through the
 * static instance. Every lookup throws for a type it does not map, so None values and unlisted
 * types must not be passed in.
 */
using System;
using UnityEngine;

public class DWIconManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; later copies never replace it.
    /// </summary>
    public static DWIconManager instance;
    /// <summary>
    /// coin/coinBig and skull/skullBig are the small and large versions used by the two reward
    /// lookups.
    /// </summary>
    public Sprite coin;
    public Sprite coinBig;
    public Sprite skull;
    public Sprite skullBig;
    public Sprite grenade;
    public Sprite fastReload;
    public Sprite multicoins;
    public Sprite defibrilator;
    /// <summary>
    /// The bulletsX sprites serve rewards and GetAmmoIcon; the bulletsXIcon sprites serve
    /// GetAmmoIconMini.
    /// </summary>
    public Sprite bulletsNormal;
    public Sprite bulletsExplo;
    public Sprite bulletsPiercing;
    public Sprite bulletsUnlimitedShopIcon;
    /// <summary>
    /// weapon1 to weapon12 match WeaponType.Weapon1 to Weapon12 in GetWeaponIcon.
    /// </summary>
    public Sprite weapon1;
    public Sprite weapon2;
    public Sprite weapon3;
    public Sprite weapon4;
    public Sprite weapon5;
    public Sprite weapon6;
    public Sprite weapon7;
    public Sprite weapon8;
    public Sprite weapon9;
    public Sprite weapon10;
    public Sprite weapon11;
    public Sprite weapon12;
    public Sprite massAttack;
    public Sprite massiveFireRate;
    public Sprite minigun;
    public Sprite shield;
    public Sprite bulletsNormalIcon;
    public Sprite bulletsPiercingIcon;
    public Sprite bulletsExploIcon;
    public Sprite bulletsUnlimitedIcon;    
    /// <summary>
    /// Indexed directly by a reward's clothingSetID, so it needs an entry for every set id a reward
    /// can carry.
    /// </summary>
    public Sprite[] clothingSetIcons;  
    public Sprite[] specialOfferIcons;

    void Awake() {
        if (instance != null) {
            // A later copy is removed at once, leaving the existing instance as the only one.
            DestroyImmediate(gameObject);
        }
        else {
            DontDestroyOnLoad(gameObject);
            // Marks the component as well as its object as persistent.
            DontDestroyOnLoad(this);
            instance = this;
        }
    }

    public Sprite GetPowerupIcon(PowerupType pType)
    {
        switch (pType) {
            case PowerupType.massAttack:
                return massAttack;
            case PowerupType.massiveFireRate:
                return massiveFireRate;
            case PowerupType.minigun:
                return minigun;
            case PowerupType.shield:
                return shield;
            default: 
                throw new Exception("Unsupported powerup type: " + pType);
        }
    }

    public Sprite GetRewardIcon(DWReward reward)
    {
        RewardType rewardType = reward.rewardType;
        // Clothing is handled before the switch because its sprite depends on the set id, not just
        // the type. An id outside the array throws IndexOutOfRangeException.
        if (rewardType == RewardType.Clothing)
             return clothingSetIcons[reward.clothingSetID];

        switch (rewardType) {
            case RewardType.BulletsExplo:
                return bulletsExplo;
            case RewardType.BulletsNormal:
                return bulletsNormal;
            case RewardType.BulletsPiercing:
                return bulletsPiercing;
            case RewardType.Coins:
                // Coins and Skulls use the big sprites here; every other reward type returns the
                // same sprite as GetRewardIconSmall.
                return coinBig;
            case RewardType.Defibrilator:
                return defibrilator;
            case RewardType.FastReload:
                return fastReload;
            case RewardType.Grenade:
                return grenade;
            case RewardType.Multicoins:
                return multicoins;
            case RewardType.Skulls:
                return skullBig;
            default:
                throw new Exception("Unsupported reward type: " + rewardType);
        }
    }

    public Sprite GetRewardIconSmall(DWReward reward)
    {
        RewardType rewardType = reward.rewardType;
        if (rewardType == RewardType.Clothing)
             return clothingSetIcons[reward.clothingSetID];

        switch (rewardType) {
            case RewardType.BulletsExplo:
                return bulletsExplo;
            case RewardType.BulletsNormal:
                return bulletsNormal;
            case RewardType.BulletsPiercing:
                return bulletsPiercing;
            case RewardType.Coins:
                // Only Coins and Skulls differ from GetRewardIcon, returning the small sprites.
                return coin;
            case RewardType.Defibrilator:
                return defibrilator;
            case RewardType.FastReload:
                return fastReload;
            case RewardType.Grenade:
                return grenade;
            case RewardType.Multicoins:
                return multicoins;
            case RewardType.Skulls:
                return skull;
            default:
                throw new Exception("Unsupported reward type: " + rewardType);
        }
    }

    public Sprite GetAmmoIcon(BulletType bType)
    {
        switch (bType) {
            case BulletType.Basic:
                return bulletsNormal;
            case BulletType.Explo:
                return bulletsExplo;
            case BulletType.Piercing:
                return bulletsPiercing;
            case BulletType.Unlimited:
                // Unlimited uses the shop sprite here, not the bulletsUnlimitedIcon used by the
                // mini lookup.
                return bulletsUnlimitedShopIcon;
            default:
                throw new Exception("Unsupported bullet type: " + bType);
        }
    }

    /// <summary>
    /// Same cases as GetAmmoIcon, mapped to the compact Icon sprites.
    /// </summary>
    public Sprite GetAmmoIconMini(BulletType bType)
    {
        switch (bType) {
            case BulletType.Basic:
                return bulletsNormalIcon;
            case BulletType.Explo:
                return bulletsExploIcon;
            case BulletType.Piercing:
                return bulletsPiercingIcon;
            case BulletType.Unlimited:
                return bulletsUnlimitedIcon;
            default:
                throw new Exception("Unsupported bullet type: " + bType);
        }
    }

    /// <summary>
    /// Only four support types are mapped, and None throws; the parameter is a SupportType despite
    /// its name.
    /// </summary>
    public Sprite GetSupportIcon(SupportType bType)
    {
        switch (bType) {
            case SupportType.Defibrilator:
                return defibrilator;
            case SupportType.FastReload:
                return fastReload;
            case SupportType.Grenade:
                return grenade;
            case SupportType.Multicoins:
                return multicoins;
            default:
                throw new Exception("Unsuppoerted boost type: " + bType);
        }
    }

    public Sprite GetWeaponIcon(WeaponType wType)
    {
        switch (wType) {
            case WeaponType.Weapon1:
                return weapon1;
            case WeaponType.Weapon2:
                return weapon2;
            case WeaponType.Weapon3:
                return weapon3;
            case WeaponType.Weapon4:
                return weapon4;
            case WeaponType.Weapon5:
                return weapon5;
            case WeaponType.Weapon6:
                return weapon6;
            case WeaponType.Weapon7:
                return weapon7;
            case WeaponType.Weapon8:
                return weapon8;
            case WeaponType.Weapon9:
                return weapon9;
            case WeaponType.Weapon10:
                return weapon10;
            case WeaponType.Weapon11:
                return weapon11;
            case WeaponType.Weapon12:
                return weapon12;
            default:
                // This lookup throws ArgumentException, a subclass of Exception, so handlers
                // catching Exception still catch it; WeaponType.None also ends here.
                throw new ArgumentException("Unsupported weapon type: " + wType);
        }
    }
}
