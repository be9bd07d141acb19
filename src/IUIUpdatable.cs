/// <summary>
/// Contract for objects that UIController refreshes through UpdateUI.
/// </summary>
public interface IUIUpdatable
{
	void UpdateUI();
}
