/*
 * Modal popup for refilling energy: while open it shows a countdown to the next refill and offers
 * two options. One buys a fixed energy bundle for skulls, the other grants one energy for a
 * rewarded video. It registers with the hardware back handler only while active, so the back
 * button closes it only then.
 */
using UnityEngine;

public class DWEnergyPopup : MonoBehaviour, IHardwareBackable
{
    const int REFILL_PRICE = 100;
    const int REFILL_AMOUNT = 10;

    public TextMesh timer;
    public TextMesh price;

    void Update()
    {
        // The countdown text is refreshed only while energy is below the bundle size; otherwise it
        // keeps its last text.
        if (DWEnergyManager.energy < REFILL_AMOUNT) {
            // Shows minutes and zero-padded seconds, e.g. 2 minutes 5 seconds reads "2:05".
            timer.text = string.Format("{0}:{1:00}", DWEnergyManager.timeUntilRefill.Minutes, DWEnergyManager.timeUntilRefill.Seconds);
        }   
    }

    void OnEnable()
    {
        HardwareBackHandler.Register(this);
    }

    void OnDisable()
    {
        HardwareBackHandler.Deregister(this);
    }

    public void HardwareBackAction()
    {
        Close();
    }

    public void Show()
    {
        price.text = REFILL_PRICE.ToString();
        gameObject.SetActive(true);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void BuyClick()
    {
        // Energy is added only if the skull spend succeeds; the popup closes either way.
        if (PlayerInfo.TryToSpendSkulls(REFILL_PRICE)) {
            DWEnergyManager.AddEnergy(REFILL_AMOUNT);
        }
        Close();
    }

    public void WatchClick()
    {
        if (!Device.IsConnected()) {
            DWMenuController.instance.ShowInfoPopup(Lang.instance.no_connection_popup_title, Lang.instance.no_connection_popup_message);
        }
        else if (!AdManager.isVideoReady()) {
            DWMenuController.instance.ShowInfoPopup(Lang.instance.no_video_popup_title, Lang.instance.no_video_popup_message);
        }
        else {
            // The popup closes only when the video reports success; otherwise it stays open.
            AdManager.ShowVideo(result => {
                if (result) {
                    DWEnergyManager.AddEnergy(1);
                    Close();
                }
            });
        }
    }
}
