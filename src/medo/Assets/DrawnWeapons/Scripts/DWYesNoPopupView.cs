/*
 * Yes/no dialog: Show fills the texts and stores the callback. A yes or no click hides the popup
 * and calls the callback once with the answer, while the hardware back button closes it without
 * calling it.
 */
using System;
using UnityEngine;

public class DWYesNoPopupView : MonoBehaviour, IHardwareBackable
{
    public TextMesh title;
    public TextMesh question;
    public TextMesh yesButton;
    public TextMesh noButton;

    Action<bool> callback;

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
        callback = null;
        gameObject.SetActive(false);
    }

    public void Show(Action<bool> callback, string title, string question, string yesText, string noText)
    {
        this.callback = callback;
        // A null title shows as empty; the other texts are used as passed.
        this.title.text = title ?? string.Empty;
        this.question.text = question;
        yesButton.text = yesText;
        noButton.text = noText;
        gameObject.SetActive(true);
    }

    void YesClick()
    {
        Answer(true);
    }

    void NoClick()
    {
        Answer(false);
    }

    void Answer(bool yes)
    {
        gameObject.SetActive(false);
        // The callback is copied and cleared before it is called, so a callback that opens the
        // popup again keeps its new callback.
        Action<bool> c = callback;
        callback = null;
        c(yes);
    }
}
