// Stand-in for the Play game services plugin's event hub: the sign-in success event, never raised
// because nobody signs in.
using System;

public class GPGManager
{
    /// <summary>
    /// Raised with the player id when a sign-in succeeds (never, here).
    /// </summary>
    public static event Action<string> authenticationSucceededEvent;
}
