/*
 * A support that throws a grenade. Use spends one from the player's stock, saves, plays the throw
 * and starts a timer; after it, every live enemy with a collider on layer 12 inside the blast
 * sphere takes damage. thrown blocks a second throw until the blast, and Stop cancels a pending
 * blast while the grenade stays spent.
 */
using System.Collections;
using UnityEngine;

public class Grenade : DWSupport {
	/// <summary>
	/// A bit mask that selects layer 12 only.
	/// </summary>
	private const int ZOMBIE_LAYER = 1 << 12;

	public GameObject button;
	public TextMesh amountDisplay;
	[Tooltip("Where the grenade explodes, in front of Bruce")]
	public Vector3 blastCenter = new Vector3(0, 0, 144.8f);
	public float blastRadius = 60f;
	public float damage = 1000f;
	[Tooltip("Time from the throw to the explosion")]
	public float blastDelay = 0.4f;

	private bool thrown;

	public override void RunStart() {
		thrown = false;
		button.SetActive(true);
		UpdateAmount();
	}

	public override void Reset() {
		Stop();
	}

	public override void Stop() {
		StopAllCoroutines();
		thrown = false;
		button.SetActive(false);
	}

	public override bool IsAvailable() {
		return !thrown && PlayerInfo.grenadeAmount > 0 && GameController.instance.IsPlaying();
	}

	public override void Use() {
		if (!IsAvailable()) return;
		PlayerInfo.grenadeAmount--;
		PlayerInfo.Save();
		UpdateAmount();
		AnimAndFXManager.instance.Grenade();
		StartCoroutine(Explode());
	}

	private IEnumerator Explode() {
		thrown = true;
		yield return new WaitForSeconds(blastDelay);
		AnimAndFXManager.instance.GrenadeFX();
		// blastCenter goes to OverlapSphere as a world position.
		Collider[] hits = Physics.OverlapSphere(blastCenter, blastRadius, ZOMBIE_LAYER);
		for (int i = 0; i < hits.Length; i++) {
			// Only colliders whose own GameObject has a DWEnemy take damage, and dead enemies are
			// skipped.
			DWEnemy e = hits[i].GetComponent<DWEnemy>();
			if (e != null && !e.isDead) e.Damage(damage);
		}
		thrown = false;
	}

	private void UpdateAmount() {
		amountDisplay.text = PlayerInfo.grenadeAmount.ToString();
	}
}
