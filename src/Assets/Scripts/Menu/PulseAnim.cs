/*
 * Fades the given renderers' material colours between noColor and fullColor along fadeCurve. The
 * time restarts on every enable.
 */
using System.Collections.Generic;
using UnityEngine;

public class PulseAnim : MonoBehaviour {
    public Renderer[] thisRenderers;
	public AnimationCurve fadeCurve;
	public Color fullColor, noColor;

	bool animating = false;
	float t;
	List<Material> thisMaterials = new List<Material>();

	void OnEnable () {
		t = 0;
		for (int i = 0; i < thisRenderers.Length; i++) {
			// Renderer.material returns this renderer's own material instance, so only these
			// objects change. The colour is cleared until the first Update.
			thisMaterials.Add (thisRenderers[i].material);
            thisRenderers[i].material.color = Color.clear;
		}
	}
	
	void Update () {
        for (int i = 0; i < thisMaterials.Count; i++) {
			// A curve value of 0 gives noColor and 1 gives fullColor; values in between blend
			// linearly.
			thisMaterials[i].color = Color.Lerp(noColor, fullColor, fadeCurve.Evaluate(t));
        }
		
		t += Time.deltaTime;
	}
}
