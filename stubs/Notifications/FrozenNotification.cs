// Stand-in for the local-notification plugin reached through GameManager.FrozenNotification:
// scheduled notifications are recorded and printed; CancelAll clears them.
using System;
using System.Collections.Generic;

public class FrozenNotification
{
    private readonly List<string> _scheduled = new List<string>();

    /// <summary>
    /// The ids of the notifications scheduled and not cancelled.
    /// </summary>
    public IList<string> Scheduled
    {
        get { return _scheduled.AsReadOnly(); }
    }

    public void ScheduleNotification(long secondsFromNow, string title, string text, string tickerText, string id)
    {
        _scheduled.Add(id);
        Console.WriteLine("[Notification] {0} in {1} s: {2}: {3} ({4})", id, secondsFromNow, title, text, tickerText);
    }

    public void CancelAll()
    {
        _scheduled.Clear();
        Console.WriteLine("[Notification] all cancelled");
    }
}
