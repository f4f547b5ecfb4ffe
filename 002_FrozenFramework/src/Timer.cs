using System;
using UnityEngine;

/// <summary>
/// Timer.
/// 
/// Useful for any delayed actions.
/// </summary>
namespace FrozenFramework
{
	public class Timer
    {	

        private float startTime;

        private float currentTime;

        private bool isCountdown;

        private bool initialize;

        public Action OnTimerEnd;

        public Timer(Action callback)
        {
            reset();
            OnTimerEnd = callback;
        }

        /// <summary>
        /// Starts the timer
        /// </summary>
        /// <param name="timeToCount">Time to count.</param>
        /// <param name="countdown">If set to <c>true</c> countdown, false countup.</param>
        public void Start (float timeToCount, bool countdown)  
        {         
            reset();
            startTime = timeToCount;
            isCountdown = countdown;

            if(isCountdown) 
                currentTime = timeToCount;
            else
            {
                currentTime = 0;
            }

            initialize = true;
        }

        /// <summary>
        /// Update the Timer.
        /// </summary>
        /// <returns>The current time of the timer</returns>
        /// <param name="time">delta time.</param>
        public float Update(float time)
        {
            if (initialize)
            {
                currentTime += isCountdown ? -time : time;
                if (isCountdown ? currentTime <= 0 : currentTime >= startTime)
                {
                    reset();
                    OnTimerEnd();
                }
            }

            return currentTime;
        }

        public void reset()
        {
            startTime = 0f;
            currentTime = 0f;
            isCountdown = false;
            initialize = false;
        }
	}
}
