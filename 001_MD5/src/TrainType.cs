/// <summary>
/// Four trick kinds, numbered 0 to 3 in declared order.
/// </summary>
public enum TrainType
{
    Sit,
    LayDown,
    PlayDead,
    GiveFive
}
