// Stand-in for the Play game services plugin (sign-in, achievements, leaderboards): authenticate() signs in the
// machine's user account a second later, as the engine's time runs (its name is both the player id and the
// player's name), and raises the success event; from then on isSignedIn() is true. It keeps, for the run, the
// achievements unlocked or incremented and the best score submitted to each leaderboard, prints each call, and
// the show calls print what it keeps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class PlayGameServices
{
    private static bool _signedIn;

    /// <summary>Each achievement asked for: -1 when unlocked, else the steps incremented so far.</summary>
    private static Dictionary<string, int> _achievements = new Dictionary<string, int>();

    private static Dictionary<string, long> _scores = new Dictionary<string, long>();

    public static bool isSignedIn()
    {
        return _signedIn;
    }

    public static void authenticate()
    {
        Engine.StartCoroutine(null, SignIn());
    }

    private static IEnumerator SignIn()
    {
        yield return new WaitForSeconds(1);
        _signedIn = true;
        Console.WriteLine("[PlayGameServices] authenticate: signed in as {0}", Environment.UserName);
        GPGManager.RaiseAuthenticationSucceeded(Environment.UserName);
    }

    public static GPGPlayerInfo getLocalPlayerInfo()
    {
        return new GPGPlayerInfo { name = _signedIn ? Environment.UserName : null };
    }

    public static void setAchievementToastSettings(GPGToastPlacement placement, int offset)
    {
        Console.WriteLine("[PlayGameServices] achievement toasts at {0}, offset {1}", placement, offset);
    }

    public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
    {
        _achievements[achievementId] = -1;
        Console.WriteLine("[PlayGameServices] unlock achievement {0}", achievementId);
    }

    public static void incrementAchievement(string achievementId, int numSteps)
    {
        _achievements.TryGetValue(achievementId, out int steps);
        _achievements[achievementId] = steps < 0 ? steps : steps + numSteps;
        Console.WriteLine("[PlayGameServices] increment achievement {0} by {1}", achievementId, numSteps);
    }

    public static void showAchievements()
    {
        Console.WriteLine("[PlayGameServices] achievements of {0}: {1}", Environment.UserName,
            string.Join(", ", _achievements.Select(a => a.Key + (a.Value < 0 ? " unlocked" : " " + a.Value + " steps"))));
    }

    public static void submitScore(string leaderboardId, long score)
    {
        _scores.TryGetValue(leaderboardId, out long best);
        _scores[leaderboardId] = Math.Max(best, score);
        Console.WriteLine("[PlayGameServices] submit score {0} to {1}", score, leaderboardId);
    }

    public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope)
    {
        _scores.TryGetValue(leaderboardId, out long best);
        Console.WriteLine("[PlayGameServices] leaderboard {0} ({1}): {2} {3}", leaderboardId, timeScope, Environment.UserName, best);
    }
}
