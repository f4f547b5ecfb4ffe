/*
 * Settable flag that marks an object as a boundary obstacle.
 */
#region

#endregion

public interface IBoundaryObstacle
{
    bool IsBoundaryObstacle { get; set; }
}
