// Stands in for the device's network checker: reports whether this machine has a non-loopback network interface up.
using System;
using System.Net.NetworkInformation;

public static class NetworkChecker {
	static Action<bool> handlers;
	static bool watching;
	static bool? last;
	static int frames;

	public static bool CheckConnectivity() {
		foreach (var n in NetworkInterface.GetAllNetworkInterfaces())
			if (n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback) return true;
		return false;
	}

	public static void RegisterConnectivityChangeHandler(Action<bool> handler) {
		handlers += handler;
	}

	public static void Init() {
		if (watching) return;
		watching = true;
		PluginCallbacks.Post(Watch);
	}

	static void Watch() {
		if (frames++ % 30 == 0) {
			bool now = CheckConnectivity();
			if (last != now) {
				last = now;
				handlers?.Invoke(now);
			}
		}
		PluginCallbacks.Post(Watch);
	}
}
