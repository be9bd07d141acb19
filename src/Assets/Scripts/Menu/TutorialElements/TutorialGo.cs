/*
 * Spawns a short pop-up from a Resources prefab under the UI camera. It fades in, grows from half
 * size, starts fading out at 0.3 s and destroys itself at 0.7 s.
 */
using UnityEngine;

public class TutorialGo : MonoBehaviour {
	public static void Spawn() {
		var template = Resources.Load("Prefabs/Other/TutorialGO") as GameObject;
		// Placed at local offset (0, 0.3, 2) under the UI camera's transform.
		CreationHelper.SpawnLocal(template, UICam.Get().transform, new Vector3(0, .3f, 2));
	}

	void Start () {
		iTween.FadeFrom(gameObject, iTween.Hash("amount", 0f, "time", .2f));
		iTween.ScaleFrom(gameObject, iTween.Hash("scale", new Vector3(0.5f, 0.5f, 0.5f), "time", .6f));
		iTween.FadeTo(gameObject, iTween.Hash("amount", 0f, "time", .2f, "delay", .3f));
		this.Invoke(Autodestruct, .7f);
	}

	void Autodestruct() {
		Destroy(gameObject);
	}
}
