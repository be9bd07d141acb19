/*
 * A popup that shows one special offer at a time and hides itself after a 10-second countdown.
 * `Show` resets the countdown and picks a random starting index, which
 * `DWSpecialOfferManager.GetSpecialOffer` wraps onto the catalog. Next, previous and buy set the
 * timer to infinity so that browsing or buying stops the auto-hide. Back, from a button or the
 * hardware key (registered only while enabled), sets the timer negative so the next `Update`
 * deactivates the popup.
 */
using UnityEngine;

public sealed class DWSpecialOfferPopup : MonoBehaviour, IHardwareBackable
{
	public SpriteRenderer offerIcon;
	public TextMesh realPrice;
	public TextMesh description;
	public TextMesh offerSubtitle;

	private int idx;
	private DWSpecialOfferParams currentOffer;

	private float timer = 10;

	void OnEnable() {
		HardwareBackHandler.Register(this);
	}

	void OnDisable() {
		HardwareBackHandler.Deregister(this);
	}

	public void Show() {
		timer = 10;
		gameObject.SetActive(true);
		// The integer `Random.Range` excludes its upper bound, so the index is 0 to 19. With ten
		// offers, modulo maps each offer onto two of these values.
		idx = Random.Range(0, 20);
		ShowOffer();
	}

	void ShowOffer() {
		currentOffer = DWSpecialOfferManager.instance.GetSpecialOffer(idx);
		if(DWIconManager.instance != null) {
			offerIcon.sprite = DWIconManager.instance.specialOfferIcons[currentOffer.offerIdx];
		}
		description.text = Lang.instance.no_money_special_offer_descr[currentOffer.offerIdx];
		offerSubtitle.text = Lang.instance.no_money_special_offer_subtitles[currentOffer.offerIdx];
		var p = Unibiller.GetPurchasableItemById(currentOffer.inAppId);
		// The price text is left empty when the store has no item for the offer id.
		realPrice.text = p != null ? p.localizedPriceString : string.Empty;
	}

	void NextOffer() {
		idx ++;
		timer = float.PositiveInfinity;
		ShowOffer();
	}

	void PrevOffer() {
		idx --;
		timer = float.PositiveInfinity;
		ShowOffer();
	}

	void Update() {
		timer -= Time.deltaTime;

		if(timer < 0) {
			gameObject.SetActive(false);
		}
	}

	void BuyClick() {
		timer = float.PositiveInfinity;

		var p = Unibiller.GetPurchasableItemById(currentOffer.inAppId);
		// An already-owned non-consumable runs the purchase-complete handler directly instead of
		// starting another store purchase.
		if(p.PurchaseType == PurchaseType.NonConsumable && Unibiller.GetPurchaseCount(p) > 0) {
			DWPurchaseManager.HandleOnPurchaseCompleteEvent(currentOffer.inAppId);
		} else {
			Unibiller.initiatePurchase(currentOffer.inAppId, string.Empty);
		}
	}


	void BackClick() {
		// Any negative value makes the next `Update` deactivate the popup.
		timer = -1;
	}

	public void HardwareBackAction()
	{
		BackClick();
	}
}
