/*
 * Lock state with the value needed to unlock and a RefreshLock call.
 */
#region

#endregion

public interface ILock
{
    bool IsLocked { get; }
    int ValueToUnlock { get; }
    void RefreshLock();
}
