using UnityEngine;
using FrozenFramework.Messaging;
using FrozenFramework.Patterns;
using FrozenFramework.Utils;
using FrozenFramework.FiniteStateMachine;
using FrozenFramework.Localization;

namespace FrozenFramework
{
	/// <summary>
	/// Game entity.
	/// This is the base of the Framework. All the elements in
	/// our game should be a game entity.
	/// </summary>
	public class GameEntity : MonoBehaviour
    {
		public GameEntity ()
		{
		}

        public virtual bool HandleMessage(Telegram msg) { return false; }

	}
}
