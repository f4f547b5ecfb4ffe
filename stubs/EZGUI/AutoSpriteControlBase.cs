// Stands in for EZ GUI's AutoSpriteControlBase: what every EZ GUI control the game uses shares
// (the enabled flag, the script and method a press calls by name) and the driver's press entry.
using UnityEngine;

/// <summary>Base of the pressable controls.</summary>
public abstract class AutoSpriteControlBase : MonoBehaviour
{
    public bool controlIsEnabled = true;
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke;

    /// <summary>Driver entry: does what a touch on the control does, then calls the method by name at the next frame.</summary>
    public void Press()
    {
        if (!controlIsEnabled || !gameObject.activeInHierarchy)
        {
            return;
        }
        OnPressed();
        if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
        {
            scriptWithMethodToInvoke.Invoke(methodToInvoke, 0f);
        }
    }

    /// <summary>The control's own change on a press (radio value, toggle state).</summary>
    protected virtual void OnPressed()
    {
    }
}
