// Stand-in for the Etcetera phone plugin (toasts, alerts, text prompts, e-mail composer, web view,
// review request): everything is printed. An alert or a prompt stays pending until the player's
// reply, which the host or a test delivers through Answer(text) or Cancel(); the reply is then
// raised through EtceteraAndroidManager's events.
using System;

public static class EtceteraAndroid
{
    private static string[] _pendingButtons;
    private static bool _promptPending;

    public static void showToast(string text, bool useShortDuration)
    {
        Console.WriteLine("[Toast] {0}", text);
    }

    public static void showAlert(string title, string message, string positiveButton)
    {
        ShowAlert(title, message, new[] { positiveButton });
    }

    public static void showAlert(string title, string message, string positiveButton, string negativeButton)
    {
        ShowAlert(title, message, new[] { positiveButton, negativeButton });
    }

    public static void showAlertPrompt(string title, string message, string promptHint, string promptText, string positiveButton, string negativeButton)
    {
        _pendingButtons = null;
        _promptPending = true;
        Console.WriteLine("[Prompt] {0}: {1} [{2}] (answer TEXT = {3}, cancel = {4})", title, message, promptText, positiveButton, negativeButton);
    }

    public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
    {
        Console.WriteLine("[E-mail] to '{0}': {1}: {2}", toAddress, subject, text);
    }

    public static void showWebView(string url)
    {
        Console.WriteLine("[WebView] {0}", url);
    }

    public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore)
    {
        Console.WriteLine("[Review] {0}: {1}", title, message);
    }

    /// <summary>
    /// Driver entry: the player's reply to the pending alert (a button title) or prompt (the text).
    /// </summary>
    public static void Answer(string text)
    {
        if (_promptPending)
        {
            _promptPending = false;
            EtceteraAndroidManager.RaisePromptFinished(text);
            return;
        }
        if (_pendingButtons == null)
        {
            Console.WriteLine("[Alert] nothing to answer");
            return;
        }
        var button = Array.Find(_pendingButtons, b => string.Equals(b, text, StringComparison.OrdinalIgnoreCase));
        if (button == null)
        {
            Console.WriteLine("[Alert] answer one of: {0}", string.Join(", ", _pendingButtons));
            return;
        }
        _pendingButtons = null;
        EtceteraAndroidManager.RaiseAlertButtonClicked(button);
    }

    /// <summary>
    /// Driver entry: the player dismisses the pending alert or prompt.
    /// </summary>
    public static void Cancel()
    {
        _pendingButtons = null;
        if (_promptPending)
        {
            _promptPending = false;
            EtceteraAndroidManager.RaisePromptCancelled();
        }
    }

    private static void ShowAlert(string title, string message, string[] buttons)
    {
        _promptPending = false;
        _pendingButtons = buttons;
        Console.WriteLine("[Alert] {0}: {1} (answer: {2})", title, message, string.Join(" / ", buttons));
    }
}
