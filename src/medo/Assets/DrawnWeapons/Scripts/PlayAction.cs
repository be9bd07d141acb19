/// <summary>
/// What Play does: Default takes the controller's stored action, and the other members are explicit
/// actions.
/// </summary>
public enum PlayAction
{
	Default,
	SelectMode,
	StartGame
}
