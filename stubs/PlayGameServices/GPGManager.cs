// Stand-in for the Play game services plugin's event hub: the sign-in success event.
using System;

public class GPGManager
{
    /// <summary>
    /// Raised with the player id when a sign-in succeeds.
    /// </summary>
    public static event Action<string> authenticationSucceededEvent;

    internal static void RaiseAuthenticationSucceeded(string playerId)
    {
        authenticationSucceededEvent?.Invoke(playerId);
    }
}
