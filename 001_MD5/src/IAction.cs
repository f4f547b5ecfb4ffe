/*
 * Pet action contract: Start begins it, and Update(forceQuit) steps it and returns a bool.
 */
#region

#endregion

public interface IAction
{
    UpdateType UpdateType { get; }
    bool Update(bool forceQuit);
    void Start();
    bool IsEOAction { get; }
}
