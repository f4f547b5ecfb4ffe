namespace FrozenFramework.Patterns
{
    /// <summary>
    /// Marker of the state object an IOriginator creates and restores.
    /// </summary>
    public interface IMemento
    {
    }
}
