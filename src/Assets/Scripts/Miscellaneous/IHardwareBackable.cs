/// <summary>
/// Implemented by objects that react to the hardware back button.
/// </summary>
public interface IHardwareBackable {
	void HardwareBackAction();
}
