/*
 * Saved setting keys. Values 5, 15 and 16 have no member, and DeviceId = 6 and
 * NeverUsePlayGameServices = 17 restart the count.
 */
#region

#endregion

public enum PlayerPrefsKeys
{
    IsMute = 1,
    OpenCount,
    IsFollowingOnTwitter,
    IsLikingGaldaTro,
    DeviceId = 6,
    SavedGame,
    SavedGameBackup,
    IsNotificationOn,
    LastSentTwitter,
    LastSentFacebook,
    IsNewGame,
    HasNoAds,
    AchievementIncrementalHelper,
    NeverUsePlayGameServices = 17,
    NeverAskRating
}
