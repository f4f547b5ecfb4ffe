/*
 * Single DoTapAction method for tap handling.
 */
#region

#endregion

public interface ITapAction
{
    void DoTapAction();
}
