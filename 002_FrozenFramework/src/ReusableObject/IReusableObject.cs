/*
 * Pooled object tagged with its type key, switched on and off.
 */
namespace FrozenFramework.ReusableObject
{
    public interface IReusableObject<T>
    {
        T Type { get; }
        bool IsActive { get; }

        void Activate();
        void Deactivate();    
    }
}
