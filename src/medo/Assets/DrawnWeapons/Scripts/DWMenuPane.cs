/*
 * Base of the menu panes: a pane shows and hides by activating its GameObject, and it is
 * registered for the hardware back button only while enabled, so only visible panes get
 * HardwareBackAction.
 */
using UnityEngine;

public abstract class DWMenuPane : MonoBehaviour, IHardwareBackable
{
    public abstract void HardwareBackAction();

    protected virtual void OnEnable()
    {
        HardwareBackHandler.Register(this);
    }

    protected virtual void OnDisable()
    {
        HardwareBackHandler.Deregister(this);
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
}
