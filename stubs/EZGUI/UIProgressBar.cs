// Stands in for EZ GUI's UIProgressBar: a bar whose value stays within 0..1.
using System;

public class UIProgressBar : AutoSpriteControlBase
{
    private float _value;

    public float Value
    {
        get { return _value; }
        set { _value = Math.Max(0f, Math.Min(1f, value)); }
    }
}
