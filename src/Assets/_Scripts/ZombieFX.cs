/*
 * Plays blood particles on damage unless graphics quality is its default value or none are
 * assigned.
 */
using UnityEngine;

public class ZombieFX : MonoBehaviour {
	private const bool DISABLE_BLOOD = false;
	public ParticleSystem bloodFX;
	

	public void OnDamage(){
		if(DWSettings.graphics != default(DWSettings.Quality) && bloodFX != null) 
			bloodFX.Play(true);

	}

	public void OnDeath(){

	}
	
}
