// Stands in for the Unity engine API (UnityEngine): MonoBehaviour, its coroutines and Invoke, WaitForSeconds.
// A plain stand-in: no rendering, physics or sound output. Engine.Step drives them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A script. The engine calls its messages by name, private ones included: Awake, OnEnable, Start
    /// (once, before its first Update), Update, OnDisable, OnDestroy, OnApplicationPause(bool).
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _started;
        internal bool _startQueued;

        /// <summary>Runs the routine up to its first yield now, then on later frames (Engine.Step).</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this);
        }

        /// <summary>Calls the named method of this script (private included) after the delay in game seconds.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.AddInvoke(this, methodName, time);
        }

        internal override void OnEngineEnable()
        {
            Engine.Send(this, "OnEnable");
            if (!_started && !_startQueued)
            {
                _startQueued = true;
                Engine.QueueStart(this);
            }
        }

        internal override void OnEngineDisable()
        {
            Engine.Send(this, "OnDisable");
        }
    }

    public class YieldInstruction
    {
    }

    /// <summary>Resumes a coroutine once the given game time has passed.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds)
        {
            _seconds = seconds;
        }
    }

    /// <summary>A running coroutine; yielding it waits until it ends.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour _owner;
        internal readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        internal object _waitingFor;
        internal int _yieldFrame;
        internal double _resumeAt;
        internal bool _done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _stack.Push(routine);
        }

        /// <summary>Runs until the next yield; nested enumerators run inside it.</summary>
        internal void Advance()
        {
            while (!_done)
            {
                IEnumerator top = _stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    _done = true;
                    return;
                }
                if (!moved)
                {
                    _stack.Pop();
                    _done = _stack.Count == 0;
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    _stack.Push(nested);
                    continue;
                }
                _waitingFor = current;
                _yieldFrame = Engine.FrameCount;
                var wait = current as WaitForSeconds;
                _resumeAt = wait != null ? Engine.Now + wait._seconds : 0.0;
                return;
            }
        }

        /// <summary>Due on a later frame once its wait is over.</summary>
        internal bool Due
        {
            get
            {
                if (_done || Engine.FrameCount <= _yieldFrame)
                {
                    return false;
                }
                var other = _waitingFor as Coroutine;
                return other != null ? other._done : Engine.Now >= _resumeAt;
            }
        }
    }
}
