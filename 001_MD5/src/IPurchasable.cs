/*
 * Purchasable item with a float Price and a method to refresh its price tag.
 */
#region

#endregion

public interface IPurchasable
{
    float Price { get; }
    void RefreshPriceTag();
}
