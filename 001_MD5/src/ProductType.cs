/*
 * Store build variants; AmazonFreemium restarts the count at 4, leaving 1 to 3 without a member.
 */
#region

#endregion

public enum ProductType
{
    GooglePlayFreemium,
    AmazonFreemium = 4,
    AmazonPaymium,
    SamsungFreemium,
    SamsungPaymium
}
