/*
 * Item kinds; NoAds is the only member, so its value is 0.
 */
#region

#endregion

public enum ItemType
{
    NoAds
}
