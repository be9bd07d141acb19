/*
 * Reusable message popup with a title, a message and one button. Dismissing it by button or
 * hardware back hides it and runs the optional callback passed to the last Show.
 */
using System;
using UnityEngine;

public class DWInfoPopupView : MonoBehaviour, IHardwareBackable 
{
    public TextMesh title;
    public TextMesh message;
    public TextMesh button;

    Action closeCallback;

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
        OkClick();
    }

    void OkClick()
    {
        // The callback is cleared before it runs, so a callback that calls Show again keeps its
        // new callback.
        gameObject.SetActive(false);
        Action callback = closeCallback;
        closeCallback = null;
        if (callback != null) {
            callback();
        }
    }

    public void Show(string title = null, string message = null, string buttonText = null, Action closeCallback = null)
    {
        this.closeCallback = closeCallback;
        this.title.text = string.IsNullOrEmpty(title) ? string.Empty : title;
        // Null or empty text falls back: title to empty, message to the areYouSure text, button to
        // the ok text.
        this.message.text = string.IsNullOrEmpty(message) ? Lang.instance.areYouSure : message;
        this.button.text = string.IsNullOrEmpty(buttonText) ? Lang.instance.ok : buttonText;
        gameObject.SetActive(true);
    }
}
