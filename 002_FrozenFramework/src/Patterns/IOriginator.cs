/*
 * Lets an object save its state to a memento and restore it.
 */
using UnityEngine;

namespace FrozenFramework.Patterns
{
    public interface IOriginator
    {
		void SetMemento(IMemento memento);
		IMemento CreateMemento();
    }
}
