/*
 * Routes the escape/back key to the most recently registered handler, and quits the application
 * when none is registered. Init must run to hook the listener. Pressing back calls the top handler
 * but does not remove it from the stack.
 */
using System.Collections.Generic;

public static class HardwareBackHandler {
	public static List<IHardwareBackable> backStack = new List<IHardwareBackable>();

	public static void Init() {
		EscapeListener.Create();
		EscapeListener.EscapeEvent += EscapePressed;
	}

	private static void EscapePressed() {
		if (backStack.Count > 0)
		{
			var index = backStack.Count - 1;
			backStack[index].HardwareBackAction();
		}
		else
		{
			UnityEngine.Application.Quit();
		}
	}
	
	public static void Register(IHardwareBackable item) {
		backStack.Add(item);
	}

	public static void Deregister(IHardwareBackable item) {
		// List.Remove drops only the first match, so an item registered twice needs two
		// deregistrations.
		if (backStack.Contains(item)) {
			backStack.Remove(item);
		}
	}

	public static void Reset() {
		backStack.Clear();
	}
}
