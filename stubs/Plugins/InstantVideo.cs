// Stands in for the ads plugin's InstantVideo: the "watch a video" promo and the relay of a video's result.
using System;
using UnityEngine;

public class InstantVideo : MonoBehaviour {
	public static InstantVideo instance;
	public static event Action<bool> awardForVideo;
	static bool promoAllowed = true;
	bool hasAd, canShow;
	public bool Showing { get; private set; }

	void Awake() {
		instance = this;
	}

	public void SetHasAd(bool value) {
		hasAd = value;
		Refresh();
	}

	public void SetCanShow(bool value) {
		canShow = value;
		Refresh();
	}

	public void Hide(bool immediately) {
		Showing = false;
	}

	public void Refresh() {
		Showing = hasAd && canShow && promoAllowed;
	}

	public static void CanShowPromo(bool value) {
		promoAllowed = value;
		if (instance != null) instance.Refresh();
	}

	public static void HandleShowResult(bool result) {
		awardForVideo?.Invoke(result);
	}
}
