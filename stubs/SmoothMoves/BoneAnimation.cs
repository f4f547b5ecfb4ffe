// Stands in for SmoothMoves' BoneAnimation: plays named clips (no drawing) and fires their user triggers
// to the registered delegates as the frames pass, again on each loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves
{
    public class BoneAnimation : MonoBehaviour
    {
        private class ClipState
        {
            public BoneAnimationClip Clip;
            public float Time;
        }

        private readonly Dictionary<string, BoneAnimationClip> _clips = new Dictionary<string, BoneAnimationClip>();
        [NonSerialized]
        private readonly List<ClipState> _playing = new List<ClipState>();
        private UserTriggerDelegate _userTriggerDelegates;

        /// <summary>Adds a clip (set up by whoever builds the object, as the asset's data).</summary>
        public BoneAnimationClip AddClip(string clipName, float length, bool loop, params (float time, string tag)[] triggers)
        {
            var clip = new BoneAnimationClip { name = clipName, length = length, loop = loop, triggers = triggers };
            _clips[clipName] = clip;
            return clip;
        }

        /// <summary>Plays the clip and stops the others of its layer; a clip already playing goes on without rewinding.</summary>
        public void Play(string clipName)
        {
            BoneAnimationClip clip;
            if (!_clips.TryGetValue(clipName, out clip))
            {
                return;
            }
            _playing.RemoveAll(s => s.Clip != clip && s.Clip.layer == clip.layer);
            if (!_playing.Exists(s => s.Clip == clip))
            {
                _playing.Add(new ClipState { Clip = clip });
            }
        }

        /// <summary>No blending here: as Play.</summary>
        public void CrossFade(string clipName)
        {
            Play(clipName);
        }

        public void Stop(string clipName)
        {
            _playing.RemoveAll(s => s.Clip.name == clipName);
        }

        public void RegisterUserTriggerDelegate(UserTriggerDelegate userTriggerDelegate)
        {
            _userTriggerDelegates += userTriggerDelegate;
        }

        void Update()
        {
            foreach (var state in _playing.ToArray())
            {
                if (_playing.Contains(state))
                {
                    Advance(state, UnityEngine.Time.deltaTime);
                }
            }
        }

        /// <summary>Moves the clip on by deltaTime, firing the triggers passed (the end inclusive); a looping clip wraps, another stops at its end.</summary>
        private void Advance(ClipState state, float deltaTime)
        {
            var clip = state.Clip;
            float from = state.Time;
            float to = from + deltaTime;
            while (true)
            {
                bool ends = to >= clip.length;
                float end = ends ? clip.length : to;
                foreach (var trigger in clip.triggers)
                {
                    if (trigger.time >= from && (trigger.time < end || (ends && trigger.time <= end)))
                    {
                        if (_userTriggerDelegates != null)
                        {
                            _userTriggerDelegates(new UserTriggerEvent { tag = trigger.tag });
                        }
                        if (!_playing.Contains(state))
                        {
                            return;
                        }
                    }
                }
                if (!ends)
                {
                    state.Time = to;
                    return;
                }
                if (!clip.loop || clip.length <= 0f)
                {
                    _playing.Remove(state);
                    return;
                }
                from = 0f;
                to -= clip.length;
            }
        }
    }
}
