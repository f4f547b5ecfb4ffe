/// <summary>
/// Models PawTradeItem.
/// </summary>
public class PawTradeItem
{
    #region Public Constructors

    /// <summary>
    /// Fixed after construction, this pairs a trade type with its paw price, which PawTradeManager
    /// reads through Constants.PawTradeItems.
    /// </summary>
    public PawTradeItem(PawTradeType pawTradeType, int pawPrice)
    {
        PawTradeType = pawTradeType;
        PawPrice = pawPrice;
    }
    #endregion
    
    #region Public Properties

    public PawTradeType PawTradeType { get; private set; }

    public int PawPrice { get; private set; }
    #endregion
}
