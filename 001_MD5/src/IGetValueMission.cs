/*
 * Accepts an IMission through SetMission and exposes a Value of the fourth type parameter.
 */
#region

#endregion

public interface IGetValueMission<T, U, R, V>
{
    void SetMission(IMission<T, U, R> mission);
    V Value { get; }
}
