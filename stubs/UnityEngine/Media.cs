// Stands in for the Unity engine API (UnityEngine): legacy Animation and its clips and events, ParticleSystem, audio,
// renderers' bounds, Camera, Material and TextAsset. A plain stand-in: no rendering, physics or sound output;
// clips, particles and sounds only keep time (Engine.Step advances them).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2
    }

    /// <summary>A legacy clip: a length, a wrap mode and events that call methods by name.</summary>
    public sealed class AnimationClip : Object
    {
        private readonly List<AnimationEvent> _events = new List<AnimationEvent>();

        public AnimationClip()
        {
        }

        public AnimationClip(string name, float length, WrapMode wrapMode = WrapMode.Once)
        {
            this.name = name;
            this.length = length;
            this.wrapMode = wrapMode;
        }

        public float length;
        public WrapMode wrapMode;

        public bool loop
        {
            get { return wrapMode == WrapMode.Loop; }
            set { wrapMode = value ? WrapMode.Loop : WrapMode.Once; }
        }

        public AnimationEvent[] events { get { return _events.ToArray(); } }

        public void AddEvent(AnimationEvent evt)
        {
            int i = _events.FindLastIndex(e => e.time <= evt.time);
            _events.Insert(i + 1, evt);
        }
    }

    /// <summary>Calls functionName on the scripts of the animated object when the clip passes time.</summary>
    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    /// <summary>
    /// Legacy animation: clips by name. Play starts a clip (a clip already playing goes on); a clip that does not loop
    /// stops at its end. Passing an event's time calls that method on every script of the object.
    /// On enable, the default clip (the first added unless set) plays when playAutomatically is on.
    /// </summary>
    public sealed class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationClip> _clips = new Dictionary<string, AnimationClip>();
        public AnimationClip clip;
        public bool playAutomatically = true;
        [NonSerialized] private AnimationClip _playing;
        [NonSerialized] private float _time;
        [NonSerialized] private bool _fresh;
        [NonSerialized] private int _generation;

        public void AddClip(AnimationClip clip, string newName)
        {
            _clips[newName] = clip;
            if ((object)this.clip == null)
            {
                this.clip = clip;
            }
        }

        /// <summary>Adds a new clip of that name, length and wrap, with its events.</summary>
        public void AddClip(string name, float length, bool loop, params AnimationEvent[] events)
        {
            var c = new AnimationClip(name, length, loop ? WrapMode.Loop : WrapMode.Once);
            foreach (AnimationEvent e in events)
            {
                c.AddEvent(e);
            }
            AddClip(c, name);
        }

        public bool isPlaying { get { return (object)_playing != null; } }

        /// <summary>Plays the default clip.</summary>
        public bool Play()
        {
            if ((object)clip == null)
            {
                return false;
            }
            Begin(clip);
            return true;
        }

        public bool Play(string animation)
        {
            if (!_clips.TryGetValue(animation, out AnimationClip c))
            {
                Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            Begin(c);
            return true;
        }

        public void Stop()
        {
            _playing = null;
            _generation++;
        }

        private void Begin(AnimationClip c)
        {
            if (ReferenceEquals(_playing, c))
            {
                return;
            }
            _playing = c;
            _time = 0f;
            _fresh = true;
            _generation++;
        }

        internal override void OnEngineEnable()
        {
            if (playAutomatically && (object)clip != null)
            {
                _playing = null;
                Play();
            }
        }

        internal override void Tick(float deltaTime)
        {
            AnimationClip c = _playing;
            if ((object)c == null)
            {
                return;
            }
            int generation = _generation;
            float from = _time;
            float left = deltaTime;
            for (int laps = 0; laps < 1000; laps++)
            {
                float to = Math.Min(from + left, c.length);
                bool reachedEnd = from + left >= c.length;
                if (!Fire(c, from, to, generation))
                {
                    return;
                }
                _fresh = false;
                left -= to - from;
                if (!reachedEnd)
                {
                    _time = to;
                    return;
                }
                if (!c.loop || c.length <= 0f)
                {
                    Stop();
                    return;
                }
                from = 0f;
                _fresh = true;
            }
        }

        /// <summary>
        /// Fires the events in (from, to] (or [from, to] at a clip's start) while the object stays active;
        /// false once a handler changed what plays.
        /// </summary>
        private bool Fire(AnimationClip c, float from, float to, int generation)
        {
            foreach (AnimationEvent e in c.events)
            {
                if ((e.time > from || (_fresh && e.time >= from)) && e.time <= to && !_destroyed && gameObject.activeInHierarchy)
                {
                    Engine.SendEvent(gameObject, e);
                    if (generation != _generation)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }

    /// <summary>Plays for its duration (settable), then stops.</summary>
    public sealed class ParticleSystem : Component
    {
        public float duration = 5f;
        [NonSerialized] private bool _playing;
        [NonSerialized] private float _time;

        public bool isPlaying { get { return _playing; } }

        public void Play()
        {
            _playing = true;
            _time = 0f;
        }

        public void Stop()
        {
            _playing = false;
        }

        internal override void Tick(float deltaTime)
        {
            if (_playing)
            {
                _time += deltaTime;
                _playing = _time < duration;
            }
        }
    }

    /// <summary>A sound: a name and a length in seconds.</summary>
    public sealed class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; private set; }
    }

    /// <summary>Sound state only: playing lasts the clip's length (after any delay), for ever when it loops.</summary>
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        [NonSerialized] private bool _playing;
        [NonSerialized] private float _time;

        public bool isPlaying { get { return _playing; } }

        /// <summary>Plays the clip; nothing without a clip.</summary>
        public void Play()
        {
            PlayDelayed(0f);
        }

        /// <summary>Plays after a delay in samples of a 44.1 kHz output.</summary>
        public void Play(ulong delay)
        {
            PlayDelayed(delay / 44100f);
        }

        public void PlayDelayed(float delay)
        {
            _playing = (object)clip != null;
            _time = -delay;
        }

        public void Stop()
        {
            _playing = false;
        }

        internal override void Tick(float deltaTime)
        {
            if (_playing)
            {
                _time += deltaTime;
                _playing = loop || ((object)clip != null && _time < clip.length);
            }
        }
    }

    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }

    /// <summary>A renderer with a box in local space (the scene builder sets it); bounds follow the transform.</summary>
    public class Renderer : Component
    {
        public Bounds localBounds { get; set; }

        /// <summary>The local box moved to the transform's position and scaled by its scale.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector3 size = Vector3.Scale(localBounds.size, scale);
                return new Bounds(transform.position + Vector3.Scale(localBounds.center, scale), new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)));
            }
        }
    }

    public sealed class SkinnedMeshRenderer : Renderer
    {
    }

    /// <summary>
    /// An orthographic camera looking along +z from its position; the screen is Screen.width x Screen.height pixels
    /// with its origin at the bottom left, and 2 * orthographicSize world units tall.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 240f;

        /// <summary>The first active camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if ((object)c != null && c.enabled)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        private float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

        /// <summary>Screen pixels (z = distance from the camera) to world units.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x - Screen.width / 2f) * UnitsPerPixel, eye.y + (position.y - Screen.height / 2f) * UnitsPerPixel, eye.z + position.z);
        }

        /// <summary>World units to screen pixels (z = distance from the camera).</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3((position.x - eye.x) / UnitsPerPixel + Screen.width / 2f, (position.y - eye.y) / UnitsPerPixel + Screen.height / 2f, position.z - eye.z);
        }
    }

    public sealed class Material : Object
    {
    }

    /// <summary>A text file of the Resources folder.</summary>
    public sealed class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }
}
