// Stand-in for the Play game services plugin (sign-in, achievements, leaderboards): nobody signs
// in here, so isSignedIn() stays false and authenticate() raises no success; every achievement,
// leaderboard and score call prints what it was asked.
using System;

public static class PlayGameServices
{
    public static bool isSignedIn()
    {
        return false;
    }

    public static void authenticate()
    {
        Console.WriteLine("[PlayGameServices] authenticate: nobody signs in");
    }

    /// <summary>
    /// No one is signed in: the info carries no name.
    /// </summary>
    public static GPGPlayerInfo getLocalPlayerInfo()
    {
        return new GPGPlayerInfo();
    }

    public static void setAchievementToastSettings(GPGToastPlacement placement, int offset)
    {
        Console.WriteLine("[PlayGameServices] achievement toasts at {0}, offset {1}", placement, offset);
    }

    public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
    {
        Console.WriteLine("[PlayGameServices] unlock achievement {0}", achievementId);
    }

    public static void incrementAchievement(string achievementId, int numSteps)
    {
        Console.WriteLine("[PlayGameServices] increment achievement {0} by {1}", achievementId, numSteps);
    }

    public static void showAchievements()
    {
        Console.WriteLine("[PlayGameServices] show achievements");
    }

    public static void submitScore(string leaderboardId, long score)
    {
        Console.WriteLine("[PlayGameServices] submit score {0} to {1}", score, leaderboardId);
    }

    public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope)
    {
        Console.WriteLine("[PlayGameServices] show leaderboard {0} ({1})", leaderboardId, timeScope);
    }
}
