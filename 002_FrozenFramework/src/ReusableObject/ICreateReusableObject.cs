/*
 * Builds a new reusable object for a given type key.
 */
namespace FrozenFramework.ReusableObject
{
    public interface ICreateReusableObject<T>
    {
        IReusableObject<T> Create(T type);
    }
}
