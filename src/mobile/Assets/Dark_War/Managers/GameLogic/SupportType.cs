/// <summary>
/// Supports are numbered from 100 on; None, 999, marks an empty slot.
/// </summary>
public enum SupportType
{
	Grenade = 100,
	Multicoins,
	FastReload,
	Defibrilator,
	None = 999
}
