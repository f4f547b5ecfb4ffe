/// <summary>
/// Two timing choices: 0 for every update, 1 for animation end.
/// </summary>
public enum UpdateType
{
    EveryUpdate,
    AnimEnd
}
