/*
 * Single XPositionUpdate method with no arguments and no result.
 */
#region

#endregion

public interface IXPositionUpdate
{
    void XPositionUpdate();
}
