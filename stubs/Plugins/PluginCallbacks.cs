// Stands in for the native side of the plugins: answers reach the game on a later frame, as device callbacks do.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PluginCallbacks : MonoBehaviour {
	static PluginCallbacks runner;
	readonly List<Action> queue = new List<Action>();

	public static void Post(Action callback) {
		if (runner == null) {
			var go = new GameObject("PluginCallbacks");
			DontDestroyOnLoad(go);
			runner = go.AddComponent<PluginCallbacks>();
		}
		runner.queue.Add(callback);
	}

	void Update() {
		var now = queue.ToArray();
		queue.Clear();
		foreach (var callback in now) callback();
	}
}
