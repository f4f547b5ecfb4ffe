// Stand-in for the Play game services plugin's small types: the signed-in player's info, the
// achievement toast placement and the leaderboard time scope.
public class GPGPlayerInfo
{
    public string name;
}

public enum GPGToastPlacement
{
    top
}

public enum GPGLeaderboardTimeScope
{
    AllTime
}
