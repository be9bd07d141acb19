/*
 * Shows or hides the character's shadow object to match the graphics quality setting, and applies
 * that setting as Unity's quality level; it does this again each time the settings raise their
 * change event.
 */
using UnityEngine;

public class CapShadow : MonoBehaviour
{
    public Transform shadow;

    void Start()
    {
        DWSettings.qualityChangedEvent += Reset;
        Reset();
    }

    void OnDestroy()
    {
        DWSettings.qualityChangedEvent -= Reset;
    }

    public void Toggle(bool enable)
    {
        shadow.gameObject.SetActive(enable);
    }

    public void Reset()
    {
        switch (DWSettings.graphics)
        {
            case DWSettings.Quality.High:
                // On High the object stays visible only on devices without shadow support.
                Toggle(!Device.SupportsShadows());
                break;
            case DWSettings.Quality.Medium:
                Toggle(true);
                break;
            case DWSettings.Quality.Low:
                Toggle(false);
                break;
        }
        QualitySettings.SetQualityLevel((int)DWSettings.graphics);
    }
}
