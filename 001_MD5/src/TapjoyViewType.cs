/// <summary>
/// Four view kinds, numbered 0 to 3 in declared order.
/// </summary>
public enum TapjoyViewType
{
    OFFERWALL,
    FULL_SCREEN_AD,
    DAILY_REWARD_AD,
    VIDEO_AD,
}
