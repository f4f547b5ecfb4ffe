/*
 * Builds objects from text tables in two passes. In the first pass each line runs through Make,
 * which creates the object at its path (with any missing parents) and keeps it by path; the line's
 * tokens then add components, set the tag, the local position and plain member values, or mark the
 * object inactive. Members that refer to objects or components, and control wiring, are put off
 * into _late and run after every line, so a line may refer to an object declared further down.
 * Objects marked "!" are deactivated only at the very end. Component types are looked up by
 * reflection and cached, and prefabs are shared by every builder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Builds objects from table lines, one object a line:
    /// <c>path [#Tag] [Type ...] [member=value ...] [@x,y[,z]] [&gt;target.Method] [!]</c>.
    /// The path names the object under the table's root (parents are made as needed). A member is set on the
    /// object's components, the last added first; a value of an object type is a path of the same table, or
    /// <c>$Name</c> for a prefab. <c>anims=</c> names a PackedSprite's animations and <c>clips=</c> an
    /// Animation's clips (<c>name[*][:Event...]</c>: * loops, the events fire evenly up to the clip's end; none plays
    /// automatically unless <c>playAutomatically=true</c> follows).
    /// <c>&gt;</c> wires an EZ GUI control to the handler the scene calls; <c>!</c> leaves the object inactive.
    /// </summary>
    internal sealed class SceneBuilder
    {
        /// <summary>
        /// Every clip is one second long; the event times and the AudioClip lengths below are based
        /// on this.
        /// </summary>
        private const float ClipLength = 1f;
        /// <summary>
        /// Public and non-public members are both found, but only instance ones.
        /// </summary>
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Filled on the first TypeOf call and shared by all builders from then on.
        /// </summary>
        private static Dictionary<string, Type> _types;

        private readonly Transform _root;
        /// <summary>
        /// Keyed by full path within this table; the same path on two lines gives the same object,
        /// so a later line can add to an earlier one.
        /// </summary>
        private readonly Dictionary<string, GameObject> _objects = new Dictionary<string, GameObject>();
        private readonly List<GameObject> _inactive = new List<GameObject>();
        /// <summary>
        /// Runs after all lines are built, in the order it was added.
        /// </summary>
        private readonly List<Action> _late = new List<Action>();

        /// <summary>The prefabs: inactive templates the game instantiates, by name.</summary>
        public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

        /// <param name="root">The parent of the table's objects; null for the scene's roots.</param>
        public SceneBuilder(Transform root)
        {
            _root = root;
        }

        /// <summary>Builds the lines, then sets the references and the wiring.</summary>
        public void Build(IEnumerable<string> lines)
        {
            foreach (var line in lines)
            {
                var tokens = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (tokens.Length > 0)
                {
                    Line(tokens);
                }
            }
            _late.ForEach(a => a());
            // Deactivation comes last, so objects stay active while references and wiring are set.
            _inactive.ForEach(go => go.SetActive(false));
        }

        public GameObject this[string path]
        {
            get { return Find(path); }
        }

        private void Line(string[] tokens)
        {
            var go = Make(tokens[0]);
            // This line's components; Set tries them first, newest first.
            var added = new List<Component>();
            foreach (var token in tokens.Skip(1))
            {
                if (token == "!")
                {
                    _inactive.Add(go);
                }
                else if (token[0] == '#')
                {
                    go.tag = token.Substring(1);
                }
                else if (token[0] == '@')
                {
                    var v = Floats(token.Substring(1));
                    // "@10,20" gives (10, 20, 0) and "@10,20,-1" gives (10, 20, -1), relative to
                    // the parent.
                    go.transform.localPosition = new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0f);
                }
                else if (token[0] == '>')
                {
                    Wire(go, token.Substring(1));
                }
                else if (token.Contains("="))
                {
                    int i = token.IndexOf('=');
                    // The split is at the first '=', so the value itself may contain '='.
                    Set(go, added, token.Substring(0, i), token.Substring(i + 1));
                }
                else
                {
                    // Any other token is a component type name; an unknown name throws.
                    added.Add(go.AddComponent(TypeOf(token)));
                }
            }
        }

        /// <summary>The object at the path, made with its missing parents.</summary>
        private GameObject Make(string path)
        {
            GameObject go;
            if (_objects.TryGetValue(path, out go))
            {
                return go;
            }
            int slash = path.LastIndexOf('/');
            // The recursion builds "A/B/C" as A, then A/B, then C under it; a top-level name goes
            // under the root, which is null for scene roots.
            var parent = slash < 0 ? _root : Make(path.Substring(0, slash)).transform;
            go = new GameObject(path.Substring(slash + 1));
            go.transform.parent = parent;
            go.transform.localPosition = Vector3.zero;
            _objects[path] = go;
            return go;
        }

        private GameObject Find(string path)
        {
            GameObject go;
            // "$Name" is tried as a prefab first; if there is none, the $ is dropped and the
            // table's own objects are searched.
            if (path.StartsWith("$") && Prefabs.TryGetValue(path.Substring(1), out go))
            {
                return go;
            }
            path = path.TrimStart('$');
            if (!_objects.TryGetValue(path, out go))
            {
                throw new ArgumentException("no object " + path);
            }
            return go;
        }

        private void Set(GameObject go, List<Component> added, string member, string value)
        {
            if (member == "anims")
            {
                // "anims=Idle*,Walk" makes Idle loop and Walk play once.
                go.GetComponent<PackedSprite>().animations = Names(value).Select(n => new UVAnimation { name = n.TrimEnd('*'), loop = n.EndsWith("*") }).ToArray();
                return;
            }
            if (member == "clips")
            {
                AddClips(go.GetComponent<Animation>(), value);
                return;
            }
            // This line's components come first, newest first, and then all of the object's
            // components (including them again). The first one with a field or a property of that
            // name wins, and a field wins over a property on the same component.
            foreach (var component in added.AsEnumerable().Reverse().Concat(go.GetComponents<Component>()))
            {
                var field = component.GetType().GetField(member, Members);
                var property = field == null ? component.GetType().GetProperty(member, Members) : null;
                var type = field != null ? field.FieldType : property != null ? property.PropertyType : null;
                if (type == null)
                {
                    continue;
                }
                Action<object> assign = v =>
                {
                    if (field != null)
                    {
                        field.SetValue(component, v);
                    }
                    else
                    {
                        property.SetValue(component, v);
                    }
                };
                if (IsObject(type) || (type.IsArray && IsObject(type.GetElementType())))
                {
                    // Object references wait for the late pass, because their target may be
                    // declared on a later line.
                    _late.Add(() => assign(Convert(type, value)));
                }
                else
                {
                    assign(Convert(type, value));
                }
                // Only one component gets the value, even if others have the same member.
                return;
            }
            throw new ArgumentException("no member " + member + " on " + go.name);
        }

        private object Convert(Type type, string value)
        {
            if (type.IsArray)
            {
                // Array values are comma-separated, each converted to the element type; an empty
                // value gives an empty array.
                var names = Names(value);
                var array = Array.CreateInstance(type.GetElementType(), names.Length);
                for (int i = 0; i < names.Length; i++)
                {
                    array.SetValue(Convert(type.GetElementType(), names[i]), i);
                }
                return array;
            }
            if (type == typeof(GameObject))
            {
                return Find(value);
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                var component = Find(value).GetComponent(type);
                if (component == null)
                {
                    throw new ArgumentException("no " + type.Name + " at " + value);
                }
                return component;
            }
            if (type.IsEnum)
            {
                // Enum names are matched with case.
                return Enum.Parse(type, value);
            }
            if (type == typeof(string))
            {
                return value;
            }
            if (type == typeof(AudioClip))
            {
                return new AudioClip(value, ClipLength);
            }
            // Everything else goes through ChangeType with the invariant culture: "1.5" becomes
            // 1.5f, "true" becomes true.
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>Wires the line's control to the handler: the component at the target path that has the method.</summary>
        private void Wire(GameObject go, string handler)
        {
            int dot = handler.LastIndexOf('.');
            // ">Root/Panel.OnPress" targets the object "Root/Panel" and the method "OnPress"; the
            // split is at the last dot, so the path may contain dots.
            string method = handler.Substring(dot + 1);
            _late.Add(() =>
            {
                var control = go.GetComponent<AutoSpriteControlBase>();
                // The first MonoBehaviour on the target with an instance method of that name, of
                // any visibility, becomes the handler; First throws if none has one.
                control.scriptWithMethodToInvoke = Find(handler.Substring(0, dot)).GetComponents<MonoBehaviour>()
                    .First(m => m.GetType().GetMethod(method, Members) != null);
                control.methodToInvoke = method;
            });
        }

        /// <summary>Adds the clips: <c>name[*][:Event...]</c>; the first is the default clip, played by the code (not automatically).</summary>
        private static void AddClips(Animation animation, string value)
        {
            animation.playAutomatically = false;
            foreach (var spec in Names(value))
            {
                var parts = spec.Split(':');
                var name = parts[0].TrimEnd('*');
                // The events are spread evenly up to the clip's end: for "Jump:Land:End", parts
                // has 3 entries, so Land fires at 0.5 s and End at 1 s.
                var events = parts.Skip(1).Select((e, i) => new AnimationEvent { functionName = e, time = ClipLength * (i + 1) / (parts.Length - 1) }).ToArray();
                animation.AddClip(name, ClipLength, parts[0].EndsWith("*"), events);
            }
        }

        private static string[] Names(string value)
        {
            // An empty value gives no names rather than one empty name.
            return value.Length == 0 ? new string[0] : value.Split(',');
        }

        private static float[] Floats(string value)
        {
            return value.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        }

        private static bool IsObject(Type type)
        {
            return type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
        }

        /// <summary>A component type by its name (or full name) in the game and the stand-ins.</summary>
        private static Type TypeOf(string name)
        {
            if (_types == null)
            {
                _types = new Dictionary<string, Type>();
                // The assemblies of GameLogic, GameObject and UIButton are scanned, and Distinct
                // keeps an assembly shared by two of them from being scanned twice.
                foreach (var type in new[] { typeof(GameLogic), typeof(GameObject), typeof(UIButton) }.Select(t => t.Assembly).Distinct().SelectMany(a => a.GetTypes()))
                {
                    if (typeof(Component).IsAssignableFrom(type))
                    {
                        _types[type.FullName] = type;
                        // The full name is always kept, but a short name keeps the first type
                        // seen, so only the full name reliably picks a type when short names
                        // collide.
                        if (!_types.ContainsKey(type.Name))
                        {
                            _types[type.Name] = type;
                        }
                    }
                }
            }
            Type found;
            if (!_types.TryGetValue(name, out found))
            {
                throw new ArgumentException("no component type " + name);
            }
            return found;
        }
    }
}
