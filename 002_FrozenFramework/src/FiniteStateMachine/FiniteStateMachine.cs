using UnityEngine;
using System.Collections;
using FrozenFramework.Messaging;

/// <summary>
/// Finite States Machine base
/// EntityType is the type of the entity that owns the FSM.
/// No "Entity" clases uses FSM proper
/// </summary>

namespace FrozenFramework.FiniteStateMachine
{	
    public class FiniteStateMachine<EntityType>
    {
        //the timer used by the FSM.
        private Timer mFSMTimer;

        // reference of our Entity,
        private EntityType mOwner;

        // current state
        private GameState<EntityType> mCurrentState;

        // stores the previous state, Useful to roll back if I don't define a Memento
        private GameState<EntityType> mPreviousState;

        //Auxiliary Var to store the delayed state
        private GameState<EntityType> mDelayedState;

        public FiniteStateMachine(EntityType owner){
            mOwner = owner;
            mCurrentState = null;
            mPreviousState = null;
            mDelayedState = null;
            mFSMTimer = new Timer(this.OnTimerEnd);
        }
		
        public GameState<EntityType> CurrentState{
            get { return mCurrentState; }
        }

        /// <summary>
        /// Updates the current state of our FSM.
        /// </summary>
        public void Update(float timeElapsed){
            // only if is there anything
            if (mCurrentState != null)
            {
                mCurrentState.OnExecute(mOwner, timeElapsed);
            }
            mFSMTimer.Update(timeElapsed);
        }

        /// <summary>
        /// Changes immediatyle the current state of the FSM.
        /// </summary>
        public void ChangeState(GameState<EntityType> newState){
            if (mCurrentState != null)
            {
                mCurrentState.OnExit(mOwner);
            }
            else
            {
                // Silently ignore the request
            }
            mFSMTimer.reset();
            SetPreviousState(CurrentState);
            mCurrentState = newState;
            mCurrentState.OnEnter(mOwner); 
        }

        public void ChangeState(GameState<EntityType> newState, float time ){
            mDelayedState = newState;
            mFSMTimer.Start(time,true);
        }

        ///<summary>
        /// Change State Using Coroutines..... restarts all the time, 
        /// is a no go in this case too.
        /// </summary>
        IEnumerator WaitToChangeState(GameState<EntityType> newState, float time){
            yield return new WaitForSeconds(time);
            ChangeState(newState);
        }

        /// <summary>
        /// Sets manually the previous state in the FSM.
        /// </summary>
        public void SetPreviousState(GameState<EntityType> state)
        {
            mPreviousState = state;
        }

        /// <summary>
        /// Handle the messages received by the FSM
        /// anycoming message will be routed to the current
        /// state of the FSM.
        /// If the state doesnt handles said message, then
        /// it will be discarded.
        /// </summary>
        public bool HandleMessage(Telegram msg){
            // first see if the current state is valid and that it can
            // handle the message
            if (mCurrentState != null && mCurrentState.OnMessage(mOwner, msg))
            {
                return true;
            }
            return false;
        }

        
        // Called when the delayed state change timer ends
        private void OnTimerEnd()
        {
            ChangeState(mDelayedState);
        }
    }
}
