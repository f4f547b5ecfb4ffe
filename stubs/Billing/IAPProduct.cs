// Stand-in for the in-app billing plugin's product: its id and its price as the store shows it.
public class IAPProduct
{
    public string productId;
    public string price;
}
