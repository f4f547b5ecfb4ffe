/// <summary>
/// Models PawTradeManager.
/// </summary>
public class PawTradeManager
{
    #region Public Constructors

    public PawTradeManager()
    {
    }
    #endregion
    
    #region Public Methods

    /// <summary>
    /// The comparison is &gt;=, so a balance exactly equal to the price is enough.
    /// </summary>
    public bool CanBuy(PawTradeType pawTradeType)
    {
        return GameLogic.Instance.Paws >= Constants.PawTradeItems[pawTradeType].PawPrice;
    }

    public bool CanBuy(int price)
    {
        return GameLogic.Instance.Paws >= price;
    }

    /// <summary>
    /// Deducts only after CanBuy passes, so a failed purchase returns false and leaves the balance
    /// unchanged.
    /// </summary>
    public bool Buy(PawTradeType pawTradeType)
    {
        if (!CanBuy(pawTradeType))
        {
            return false;
        }

        int pawPrice = Constants.PawTradeItems[pawTradeType].PawPrice;
        GameLogic.Instance.Paws -= pawPrice;
        return true;
    }

    /// <summary>
    /// Same check-then-deduct order for an explicit price. A zero price always succeeds without
    /// changing the balance.
    /// </summary>
    public bool Buy(int price)
    {
        if (!CanBuy(price))
        {
            return false;
        }

        GameLogic.Instance.Paws -= price;
        return true;
    }
    #endregion
}
