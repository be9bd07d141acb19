/*
 * Creates a persistent object that raises EscapeEvent on the Escape key, when a listener exists
 * and the tutorial allows escape.
 */
using System;
using UnityEngine;

public class EscapeListener : MonoBehaviour {
	public static event Action EscapeEvent;

	public static void Create() {
		GameObject go = new GameObject("EscapeListener");
		go.AddComponent<EscapeListener>();
		DontDestroyOnLoad(go);
	}

	void Update() {
		if(Input.GetKeyDown(KeyCode.Escape) && EscapeEvent != null && TutorialManager.canEscape) {
			EscapeEvent();
		}
	}
}
