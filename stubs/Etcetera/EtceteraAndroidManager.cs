// Stand-in for the Etcetera phone plugin's event hub: the alert button clicked and the prompt
// finished or cancelled, raised when the player answers (EtceteraAndroid.Answer / Cancel).
using System;

public class EtceteraAndroidManager
{
    /// <summary>
    /// Raised with the title of the alert button the player chose.
    /// </summary>
    public static event Action<string> alertButtonClickedEvent;

    /// <summary>
    /// Raised with the text the player entered in a prompt.
    /// </summary>
    public static event Action<string> promptFinishedWithTextEvent;

    public static event Action promptCancelledEvent;

    internal static void RaiseAlertButtonClicked(string button)
    {
        if (alertButtonClickedEvent != null)
        {
            alertButtonClickedEvent(button);
        }
    }

    internal static void RaisePromptFinished(string text)
    {
        if (promptFinishedWithTextEvent != null)
        {
            promptFinishedWithTextEvent(text);
        }
    }

    internal static void RaisePromptCancelled()
    {
        if (promptCancelledEvent != null)
        {
            promptCancelledEvent();
        }
    }
}
