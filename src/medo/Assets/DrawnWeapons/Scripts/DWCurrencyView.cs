/*
 * Binds two text meshes to PlayerInfo's coins and skulls through DWUIUpdater's events, subscribed
 * only while enabled.
 */
using UnityEngine;

// The menu's coins and skulls, above its panes, refreshed whenever PlayerInfo changes them.
public sealed class DWCurrencyView : MonoBehaviour
{
    public TextMesh coinsText;
    public TextMesh skullsText;

    void OnEnable()
    {
        DWUIUpdater.updateCoinsEvent += UpdateCoins;
        DWUIUpdater.updateSkullsEvent += UpdateSkulls;
        // Fills both texts on enable, since changes made while disabled raised nothing here.
        UpdateCoins();
        UpdateSkulls();
    }

    void OnDisable()
    {
        DWUIUpdater.updateCoinsEvent -= UpdateCoins;
        DWUIUpdater.updateSkullsEvent -= UpdateSkulls;
    }

    void UpdateCoins()
    {
        coinsText.text = PlayerInfo.coins.ToString();
    }

    void UpdateSkulls()
    {
        skullsText.text = PlayerInfo.skulls.ToString();
    }
}
