// Stands in for the Unity engine API (UnityEngine): the player loop, scenes and script messages.
// A plain stand-in: no rendering, physics or sound output. The host drives it through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The player loop the host drives: scenes built by registered builders, frames stepped with a given
    /// delta time, keys pressed, application pause sent.
    /// </summary>
    public static partial class Engine
    {
        private const BindingFlags AllMethods = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> _pendingStarts = new List<MonoBehaviour>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Invocation> _invokes = new List<Invocation>();
        private static readonly List<Object> _toDestroy = new List<Object>();
        private static readonly HashSet<KeyCode> _nextKeys = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> HeldKeys = new HashSet<KeyCode>();
        private static readonly Dictionary<(Type, string), MethodInfo[]> _methods = new Dictionary<(Type, string), MethodInfo[]>();
        private static readonly Dictionary<(Type, string), MethodInfo> _noArgument = new Dictionary<(Type, string), MethodInfo>();
        private static string _pendingLoad;
        private static bool _building;

        internal static int FrameCount;
        internal static double Now;

        private sealed class Invocation
        {
            public MonoBehaviour Target;
            public string Method;
            public double Due;
        }

        #region Driver API

        /// <summary>Registers the builder that creates a scene's objects.</summary>
        public static void RegisterScene(string name, Action build)
        {
            _scenes[name] = build;
        }

        /// <summary>Loads a scene now: destroys every object not kept by DontDestroyOnLoad, builds the scene, wakes it.</summary>
        public static void LoadScene(string name)
        {
            if (!_scenes.ContainsKey(name))
            {
                throw new ArgumentException("Scene '" + name + "' is not registered.", nameof(name));
            }
            LoadNow(name);
        }

        /// <summary>
        /// One frame: time advances; pending Starts, Update, due Invokes, coroutines, clips (with their events),
        /// particles and sounds run; then Destroy requests and a pending Application.LoadLevel take effect.
        /// </summary>
        public static void Step(float deltaTime)
        {
            FrameCount++;
            Now += deltaTime;
            Time.deltaTime = deltaTime;
            HeldKeys.Clear();
            HeldKeys.UnionWith(_nextKeys);
            _nextKeys.Clear();

            RunStarts();
            // Each frame this stub sends only Update to scripts, whereas Unity also sends
            // FixedUpdate and LateUpdate in its player loop.
            foreach (MonoBehaviour mb in LiveComponents<MonoBehaviour>())
            {
                if (mb._started && mb._enableSent && !mb._destroyed)
                {
                    Send(mb, "Update");
                }
            }
            RunInvokes();
            foreach (Coroutine co in _coroutines.ToArray())
            {
                if (co.Due)
                {
                    co.Advance();
                }
            }
            _coroutines.RemoveAll(c => c._done);
            foreach (Component c in LiveComponents<Component>())
            {
                if (!c._destroyed && c._gameObject.activeInHierarchy && (!(c is Behaviour b) || b._enabled))
                {
                    c.Tick(deltaTime);
                }
            }
            DestroyPending();
            if (_pendingLoad != null)
            {
                string name = _pendingLoad;
                _pendingLoad = null;
                try
                {
                    LoadNow(name);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            HeldKeys.Clear();
        }

        /// <summary>
        /// Forgets every object (kept ones included) without messages, stops coroutines and invokes, sets time back
        /// to 0, releases keys, clears QuitRequested and reloads PlayerPrefs from their file (unsaved changes are lost).
        /// Registered scene builders stay.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in _objects)
            {
                go._destroyed = true;
                foreach (Component c in go._components)
                {
                    c._destroyed = true;
                }
            }
            _objects.Clear();
            _pendingStarts.Clear();
            _coroutines.Clear();
            _invokes.Clear();
            _toDestroy.Clear();
            _nextKeys.Clear();
            HeldKeys.Clear();
            _pendingLoad = null;
            _building = false;
            FrameCount = 0;
            Now = 0;
            Time.deltaTime = 0f;
            QuitRequested = false;
            Application.loadedLevelName = string.Empty;
            AudioListener.volume = 1f;
            PlayerPrefs.Reload();
        }

        /// <summary>Set by Application.Quit().</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>The key is held during the next Step and released after it.</summary>
        public static void PressKey(KeyCode key)
        {
            _nextKeys.Add(key);
        }

        /// <summary>Calls OnApplicationPause(paused) on every script of every active object that has it.</summary>
        public static void SendApplicationPause(bool paused)
        {
            foreach (MonoBehaviour mb in LiveComponents<MonoBehaviour>())
            {
                if (!mb._destroyed && mb._gameObject.activeInHierarchy)
                {
                    Send(mb, "OnApplicationPause", paused);
                }
            }
        }

        /// <summary>Root objects alive (kept ones included), in creation order.</summary>
        public static IEnumerable<GameObject> Roots
        {
            get { return _objects.Where(g => (object)g.transform._parent == null && !g._destroyed).ToList(); }
        }

        #endregion

        #region Objects

        internal static void Register(GameObject go)
        {
            _objects.Add(go);
        }

        internal static GameObject GameObjectOf(Object obj)
        {
            var go = obj as GameObject;
            if ((object)go != null)
            {
                return go;
            }
            var c = obj as Component;
            return (object)c != null ? c._gameObject : null;
        }

        internal static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject go in _objects)
            {
                if (go.name != parts[0] || go._destroyed || !go.activeInHierarchy || (name.StartsWith('/') && (object)go.transform._parent != null))
                {
                    continue;
                }
                if (parts.Length == 1)
                {
                    return go;
                }
                Transform t = go.transform.FindChild(parts[1]);
                if ((object)t != null && t._gameObject.activeInHierarchy)
                {
                    return t._gameObject;
                }
            }
            return null;
        }

        internal static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in _objects)
            {
                Component c = !go._destroyed && go.activeInHierarchy ? go.GetComponent(type) : null;
                if ((object)c != null)
                {
                    return c;
                }
            }
            return null;
        }

        internal static List<GameObject> FindWithTag(string tag)
        {
            return _objects.Where(g => g.tag == tag && !g._destroyed && g.activeInHierarchy).ToList();
        }

        /// <summary>Components of live objects, in object creation order (a snapshot).</summary>
        private static List<T> LiveComponents<T>() where T : Component
        {
            var list = new List<T>();
            foreach (GameObject go in _objects.ToArray())
            {
                if (!go._destroyed)
                {
                    list.AddRange(go._components.OfType<T>());
                }
            }
            return list;
        }

        internal static void Added(Component c)
        {
            if (!c._gameObject._destroyed && !_building)
            {
                RefreshComponent(c);
            }
        }

        /// <summary>Sends Awake/OnEnable/OnDisable to the object and its children as their active state now asks.</summary>
        internal static void Refresh(GameObject go)
        {
            if (_building || go._destroyed)
            {
                return;
            }
            foreach (Component c in go._components.ToArray())
            {
                RefreshComponent(c);
            }
            foreach (Transform child in go.transform._children.ToArray())
            {
                Refresh(child._gameObject);
            }
        }

        internal static void RefreshComponent(Component c)
        {
            var b = c as Behaviour;
            if ((object)b == null || c._destroyed || _building || c._gameObject._destroyed)
            {
                return;
            }
            var mb = b as MonoBehaviour;
            if ((object)mb != null && !mb._awoken && c._gameObject.activeInHierarchy)
            {
                mb._awoken = true;
                Send(mb, "Awake");
            }
            bool active = c._gameObject.activeInHierarchy;
            bool on = active && b._enabled && !c._destroyed;
            if (on && !b._enableSent)
            {
                b._enableSent = true;
                b.OnEngineEnable();
            }
            else if (!on && b._enableSent)
            {
                b._enableSent = false;
                b.OnEngineDisable();
            }
            if (!active && (object)mb != null)
            {
                StopCoroutines(mb);
            }
        }

        internal static void QueueStart(MonoBehaviour mb)
        {
            _pendingStarts.Add(mb);
        }

        private static void RunStarts()
        {
            for (int round = 0; round < 100 && _pendingStarts.Count > 0; round++)
            {
                MonoBehaviour[] batch = _pendingStarts.ToArray();
                _pendingStarts.Clear();
                foreach (MonoBehaviour mb in batch)
                {
                    mb._startQueued = false;
                    if (!mb._started && mb._enableSent && !mb._destroyed)
                    {
                        mb._started = true;
                        Send(mb, "Start");
                    }
                }
            }
        }

        internal static void RequestDestroy(Object obj)
        {
            if ((object)obj != null && !obj._destroyed)
            {
                _toDestroy.Add(obj);
            }
        }

        private static void DestroyPending()
        {
            for (int round = 0; round < 100 && _toDestroy.Count > 0; round++)
            {
                Object[] batch = _toDestroy.ToArray();
                _toDestroy.Clear();
                foreach (Object obj in batch)
                {
                    DestroyNow(obj);
                }
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj._destroyed)
            {
                return;
            }
            var go = obj as GameObject;
            var component = obj as Component;
            if (component is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
                return;
            }
            if ((object)component != null)
            {
                Dispose(new List<Component> { component });
                component._gameObject._components.Remove(component);
                return;
            }
            if ((object)go == null)
            {
                obj._destroyed = true;
                return;
            }
            var tree = new List<GameObject>();
            Collect(go, tree);
            Dispose(tree.SelectMany(g => g._components).ToList());
            if ((object)go.transform._parent != null)
            {
                go.transform._parent._children.Remove(go.transform);
            }
            foreach (GameObject g in tree)
            {
                g._destroyed = true;
                _objects.Remove(g);
            }
        }

        /// <summary>OnDisable then OnDestroy, as the engine sends them; then the components are dead.</summary>
        private static void Dispose(List<Component> components)
        {
            foreach (Behaviour b in components.OfType<Behaviour>())
            {
                if (b._enableSent)
                {
                    b._enableSent = false;
                    b.OnEngineDisable();
                }
            }
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>())
            {
                if (mb._awoken)
                {
                    Send(mb, "OnDestroy");
                }
            }
            foreach (Component c in components)
            {
                c._destroyed = true;
                var mb = c as MonoBehaviour;
                if ((object)mb != null)
                {
                    StopCoroutines(mb);
                    CancelInvokes(mb);
                }
            }
        }

        private static void Collect(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (Transform child in go.transform._children)
            {
                Collect(child._gameObject, tree);
            }
        }

        internal static void RequestLoad(string name)
        {
            if (!_scenes.ContainsKey(name))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            _pendingLoad = name;
        }

        private static void LoadNow(string name)
        {
            foreach (GameObject root in Roots)
            {
                if (!root._keep)
                {
                    DestroyNow(root);
                }
            }
            _toDestroy.RemoveAll(o => o._destroyed);
            Application.loadedLevelName = name;
            _building = true;
            try
            {
                _scenes[name]();
            }
            finally
            {
                _building = false;
            }
            foreach (GameObject root in Roots)
            {
                Refresh(root);
            }
        }

        #endregion

        #region Messages

        /// <summary>Calls a script's method by name (private included), logging what it throws as the engine's console does.</summary>
        internal static void Send(MonoBehaviour mb, string method, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), method, args.Length == 1 ? args[0]?.GetType() : null);
            if (m != null)
            {
                Call(mb, m, m.GetParameters().Length == 0 ? null : args);
            }
        }

        internal static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try
            {
                m.Invoke(m.IsStatic ? null : mb, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        /// <summary>The script's method of that name taking the given argument type, else taking nothing.</summary>
        internal static MethodInfo FindMethod(Type type, string name, Type argument)
        {
            if (argument == null && _noArgument.TryGetValue((type, name), out MethodInfo cached))
            {
                return cached;
            }
            MethodInfo[] methods = Methods(type, name);
            if (argument != null)
            {
                foreach (MethodInfo m in methods)
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(argument))
                    {
                        return m;
                    }
                }
            }
            MethodInfo found = methods.FirstOrDefault(m => m.GetParameters().Length == 0);
            if (argument == null)
            {
                _noArgument[(type, name)] = found;
            }
            return found;
        }

        /// <summary>Methods of that name declared by the script's type and its bases (most derived first), cached.</summary>
        internal static MethodInfo[] Methods(Type type, string name)
        {
            if (!_methods.TryGetValue((type, name), out MethodInfo[] methods))
            {
                var found = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found.AddRange(t.GetMethods(AllMethods).Where(m => m.Name == name && !m.IsGenericMethodDefinition));
                }
                methods = found.ToArray();
                _methods[(type, name)] = methods;
            }
            return methods;
        }

        /// <summary>An animation event: calls its function (with no parameters) on every script of the object.</summary>
        internal static void SendEvent(GameObject go, AnimationEvent e)
        {
            bool received = false;
            foreach (MonoBehaviour mb in go._components.OfType<MonoBehaviour>().ToArray())
            {
                if (mb._destroyed)
                {
                    continue;
                }
                // Only a parameterless function receives the event in this stub. Unity also calls
                // a receiver whose one parameter is a float, int, string, Object or
                // AnimationEvent, and passes it the event's value.
                MethodInfo m = Methods(mb.GetType(), e.functionName).FirstOrDefault(f => f.GetParameters().Length == 0);
                if (m != null)
                {
                    Call(mb, m, null);
                    received = true;
                }
            }
            if (!received)
            {
                Debug.LogError("AnimationEvent '" + e.functionName + "' on object '" + go.name + "' has no receiver!");
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            _coroutines.Add(co);
            co.Advance();
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in _coroutines)
            {
                if (ReferenceEquals(co._owner, owner))
                {
                    co._done = true;
                }
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay)
        {
            _invokes.Add(new Invocation { Target = target, Method = method, Due = Now + delay });
        }

        internal static void CancelInvokes(MonoBehaviour target)
        {
            _invokes.RemoveAll(i => ReferenceEquals(i.Target, target));
        }

        private static void RunInvokes()
        {
            foreach (Invocation i in _invokes.Where(i => i.Due <= Now).ToList())
            {
                _invokes.Remove(i);
                if (i.Target._destroyed)
                {
                    continue;
                }
                MethodInfo m = FindMethod(i.Target.GetType(), i.Method, null);
                if (m == null)
                {
                    Debug.LogError("Trying to Invoke method: " + i.Target.GetType().Name + "." + i.Method + " couldn't be called.");
                    continue;
                }
                Call(i.Target, m, null);
            }
        }

        #endregion
    }
}
