/*
 * Callbacks for a sent TapjoyEvent: success with a content-available flag, or failure with an
 * error string.
 */
#region

#endregion

public interface ITapjoyEvent
{
    void SendEventSucceeded(TapjoyEvent tapjoyEvent, bool contentIsAvailable);
    void SendEventFailed(TapjoyEvent tapjoyEvent, string error);
}
