/*
 * Keeps one shared particle system and replays it at a point. The last instance to awaken owns it,
 * and EmitAt does nothing before any has awakened.
 */
using UnityEngine;

public class ButtonClickEffect : MonoBehaviour {
	static ParticleSystem effect;

	void Awake () {
		effect = GetComponent<ParticleSystem>();
	}
	
	public static void EmitAt(Vector3 pos) {
		if (effect == null) {
			return;
		}
		pos.z -= 1;
		effect.transform.position = pos;
		
		effect.Play();
	}
}
