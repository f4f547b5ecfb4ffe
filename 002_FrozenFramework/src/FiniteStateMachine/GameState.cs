using UnityEngine;
using FrozenFramework.Messaging;

namespace FrozenFramework.FiniteStateMachine
{
	/// <summary>
	/// Game state.
	/// An abstract class, the core of our FSM
	/// </summary>
	public abstract class GameState<EntityType>
	{
		//this will execute when the state is entered
		public abstract void OnEnter(EntityType entity);
		
		//this will execute when the state is exited
		public abstract void OnExit(EntityType entity);
		
		//this will be called on the UPDATE function of the FSM if implemented
		/// <param name="timeElapsed">Time elapsed between each update</param>
		public abstract void OnExecute(EntityType entity, float timeElapsed);
		
		//this will be called on the FIXED`UPDATE function of the FSM if implemented
        public abstract void OnFixedUpdate(EntityType entity);
		
		//this will execute if the GameObject receives a message. not so useful here
		//but neccessary when implementing a Messaging FSM.
        public abstract bool OnMessage(EntityType entity, Telegram msg);

        protected GameState()
        {
        }	
	}
}
