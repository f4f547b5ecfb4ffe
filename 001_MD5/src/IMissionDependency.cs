/*
 * Single IsOk flag that reports whether a mission dependency holds.
 */
#region

#endregion

public interface IMissionDependency
{
    bool IsOk { get; }
}
