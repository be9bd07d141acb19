/// <summary>
/// Powerups; DWPowerupManager keys upgrade timers by their int values 0 to 3, so their order
/// matters.
/// </summary>
public enum PowerupType
{
	massAttack,
	massiveFireRate,
	minigun,
	shield
}
