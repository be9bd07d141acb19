using UnityEngine;

/// <summary>
///     Device Class contains the current device's specs - such as screen resolution, and UI preferences
/// </summary>
public static class Device
{
    /// <summary>
    /// Computed lazily on first access and then cached. Later changes to screen size or orientation
    /// are not picked up.
    /// </summary>
    private static ScreenRatio screenAspect = ScreenRatio.RatioUnset;
    private static float screenAspectRaw;
    private static float uiRange;


    /// <summary>
    ///     Gets the aspect ration of the screen
    /// </summary>
    /// <value> the screen aspect </value>
    public static ScreenRatio ScreenAspect
    {
        get
        {
            if (screenAspect == ScreenRatio.RatioUnset)
                RefreshAspectRatio();
            return screenAspect;
        }
    }

    /// <summary>
    ///     Gets the screen aspect ratio, raw number (can be any screen aspect ratio value)
    /// </summary>
    /// <value> the screen aspect ratio, raw </value>
    public static float ScreenAspectRaw
    {
        get
        {
            if (screenAspect == ScreenRatio.RatioUnset)
                RefreshAspectRatio();
            return screenAspectRaw;
        }
    }

    public static float UIRange
    {
        get
        {
            if (screenAspect == ScreenRatio.RatioUnset)
                RefreshAspectRatio();
            return uiRange;
        }
    }

    //Refreshes the screen properties.
    private static void RefreshAspectRatio()
    {
        // grab current screen aspect ratio
        screenAspectRaw = Screen.width > Screen.height
            ? (float)Screen.width/Screen.height
            : (float)Screen.height/Screen.width;

        // The raw value is the long side over the short side, so it is at least 1 in either
        // orientation. For example, 1920x1080 gives 1.777, which maps to Ratio169 with a uiRange
        // of 0.5625. 1024x768 gives 1.333, which maps to Ratio43.
        uiRange = 1/screenAspectRaw;

        // Classify aspect
        screenAspect = ScreenRatio.RatioUnset;
        // Ratios below 1.32 also fall through to Ratio43, so screenAspect is never left as
        // RatioUnset.
        if ((screenAspectRaw >= 1.32f) && (screenAspectRaw <= 1.49f))
            screenAspect = ScreenRatio.Ratio43;
        else if ((screenAspectRaw > 1.49f) && (screenAspectRaw <= 1.59f))
            screenAspect = ScreenRatio.Ratio32;
        else if ((screenAspectRaw > 1.59f) && (screenAspectRaw <= 1.74f))
            screenAspect = ScreenRatio.Ratio1610;
        else if (screenAspectRaw > 1.74f)
            screenAspect = ScreenRatio.Ratio169;
        else
            screenAspect = ScreenRatio.Ratio43;
    }

    /// <summary>
    /// Determines whether this device has internet based on NetworkChecker.
    /// </summary>
    /// <returns><c>true</c> if this device has internet; otherwise, <c>false</c>.</returns>
    public static bool IsConnected()
    {
        return NetworkChecker.CheckConnectivity();
    }

    /// <summary>
    /// Determines whether this device supports shadows.
    /// </summary>
    /// <returns><c>true</c> if this device supports shadows; otherwise, <c>false</c>.</returns>
    public static bool SupportsShadows()
    {
        return SystemInfo.supportsShadows;
    }
}
