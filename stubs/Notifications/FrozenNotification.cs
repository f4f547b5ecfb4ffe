// Stand-in for the local-notification plugin reached through GameManager.FrozenNotification:
// scheduled notifications and their cancelling are printed.
using System;

public class FrozenNotification
{
    public void ScheduleNotification(long secondsFromNow, string title, string text, string tickerText, string id)
    {
        Console.WriteLine("[Notification] {0} in {1} s: {2}: {3} ({4})", id, secondsFromNow, title, text, tickerText);
    }

    public void CancelAll()
    {
        Console.WriteLine("[Notification] all cancelled");
    }
}
