/*
 * Gives a zombie body a random texture when it wakes and, when it dies, fades it out before
 * handing it back to its pool. Die starts DieC, which waits one second. On graphics other than Low
 * it drives the material's _DissolvePower down from 0.65; on Low it only waits. It then removes
 * the body and restores the dissolve value so a reused body starts solid.
 */
using UnityEngine;
using System.Collections;

public class RandomizeZombieTexture : MonoBehaviour {

	public Texture[] textures;
	public float dissolveTime;
	public GameObject shadow;

	Material thisMaterial;
	
	void Awake() {

		if(shadow) {
			shadow.SetActive(DWSettings.graphics != DWSettings.Quality.Low);
		}

		thisMaterial = GetComponentInChildren<Renderer>().material;
		
		if(thisMaterial != null) {
			thisMaterial.mainTexture = textures[Random.Range(0, textures.Length)];
		}
	}

	public void Die(PoolItem body) {
		if(gameObject && gameObject.activeInHierarchy) {
			StartCoroutine(DieC(body));
		}
	}

	IEnumerator DieC(PoolItem body) {
		yield return new WaitForSeconds(1f);
		
		if(DWSettings.graphics != DWSettings.Quality.Low) {
			if(shadow) shadow.SetActive(false);
			float t = 0.65f;
			while (t > 0f)
			{
				thisMaterial.SetFloat("_DissolvePower", t);
				yield return null;
				// Example: with dissolveTime 2 at 60 fps, t drops by about 0.0083 per frame, so
				// 0.65 reaches zero in about 1.3 seconds.
				t -= Time.deltaTime / dissolveTime;
			}
		}
		else {
			yield return new WaitForSeconds(dissolveTime);
		}
		
		body.Remove();
		if(DWSettings.graphics != DWSettings.Quality.Low) {
			thisMaterial.SetFloat ("_DissolvePower", 0.65f);
		}
	}

}
