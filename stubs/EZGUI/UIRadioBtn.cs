// Stands in for EZ GUI's UIRadioBtn: a radio button whose group is the radio buttons under the same parent.
public class UIRadioBtn : AutoSpriteControlBase
{
    private bool _value;

    /// <summary>Setting it true clears the other radio buttons of the group.</summary>
    public bool Value
    {
        get { return _value; }
        set
        {
            _value = value;
            if (!value || transform.parent == null)
            {
                return;
            }
            for (int i = 0; i < transform.parent.childCount; i++)
            {
                var other = transform.parent.GetChild(i).GetComponent<UIRadioBtn>();
                if (other != null && other != this)
                {
                    other._value = false;
                }
            }
        }
    }

    protected override void OnPressed()
    {
        Value = true;
    }
}
