/// <summary>
/// Applies one fixed, signed change to a single attribute of the given AttributeManager, optionally
/// scaled by a multiplier. The change is skipped unless the attribute is Pee or Poo or its required
/// level has been reached.
/// </summary>
public class AttributeChange
{
    #region Fields

    private AttributeType _attributeType;
    private float _change;

    #endregion

    #region Constructors (1)

    public AttributeChange(AttributeType attributeType, float change)
    {
        this._attributeType = attributeType;
        this._change = change;
    }

    #endregion

    #region Methods (2)

    public void Change(AttributeManager attributeManager, float multiplier)
    {
        if (_attributeType == AttributeType.Pee || _attributeType == AttributeType.Poo || Constants.AttributeRequiredLevel[_attributeType] <= GameLogic.Instance.MaxPetLevel)
            attributeManager[_attributeType].Value += this._change * multiplier;
    }

    /// <summary>
    /// Same as the scaled overload, with the change applied unscaled.
    /// </summary>
    public void Change(AttributeManager attributeManager)
    {
        this.Change(attributeManager, 1.0f);
    }

    #endregion
}
