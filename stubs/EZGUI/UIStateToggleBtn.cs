// Stands in for EZ GUI's UIStateToggleBtn: a button that steps through named states on each press.
using System;

public class UIStateToggleBtn : AutoSpriteControlBase
{
    /// <summary>The state names, in order (set by whoever builds the control).</summary>
    public string[] states = new string[0];

    private int _state;

    public string StateName
    {
        get { return _state < states.Length ? states[_state] : null; }
    }

    public void ToggleState()
    {
        if (states.Length > 0)
        {
            _state = (_state + 1) % states.Length;
        }
    }

    public void SetToggleState(string stateName)
    {
        int index = Array.IndexOf(states, stateName);
        if (index >= 0)
        {
            _state = index;
        }
    }

    protected override void OnPressed()
    {
        ToggleState();
    }
}
