// Stands in for EZ GUI's UIButton: a pressable button and its control state.
public class UIButton : AutoSpriteControlBase
{
    public enum CONTROL_STATE
    {
        NORMAL,
        ACTIVE,
        DISABLED
    }

    /// <summary>A press is instantaneous here, so a button is never seen held down (ACTIVE).</summary>
    public CONTROL_STATE controlState
    {
        get { return controlIsEnabled ? CONTROL_STATE.NORMAL : CONTROL_STATE.DISABLED; }
    }
}
