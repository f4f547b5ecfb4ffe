/*
 * Reward currencies, with Coin fixed at 0 and XP at 1.
 */
#region

#endregion

public enum RewardType
{
    Coin = 0,
    XP = 1
}
