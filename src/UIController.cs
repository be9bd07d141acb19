/*
 * Keeps a list of registered IUIUpdatable objects and refreshes each one on UpdateAll.
 */
using System.Collections.Generic;

public static class UIController
{
	static readonly List<IUIUpdatable> updatables = new List<IUIUpdatable>();

	public static void RegisterUpdatable(IUIUpdatable item)
	{
		updatables.Add(item);
	}

	public static void UnregisterUpdatable(IUIUpdatable item)
	{
		updatables.Remove(item);
	}

	public static void UpdateAll()
	{
		// Iterating a copy lets UpdateUI register or unregister items without breaking the loop.
		foreach(IUIUpdatable item in updatables.ToArray()) {
			item.UpdateUI();
		}
	}
}
