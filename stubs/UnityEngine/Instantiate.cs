// Stands in for the Unity engine API (UnityEngine): Object.Instantiate's deep copy of a GameObject.
// A plain stand-in: no rendering, physics or sound output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        private static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = GameObjectOf(original);
            if ((object)source == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var clones = new List<GameObject>();
            var pairs = new List<(Component From, Component To)>();
            GameObject copy = CloneTree(source, null, map, clones, pairs);
            foreach ((Component from, Component to) in pairs)
            {
                CopyFields(from, to, map);
            }
            copy.name = source.name + "(Clone)";
            copy.transform._localPosition = position ?? source.transform.position;
            copy.transform._localRotation = rotation ?? source.transform.rotation;
            _objects.AddRange(clones);
            Refresh(copy);
            return (Object)map[original];
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, List<GameObject> clones, List<(Component, Component)> pairs)
        {
            var copy = new GameObject(source.name, false);
            copy.tag = source.tag;
            copy._activeSelf = source._activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            clones.Add(copy);
            Transform t = copy.transform;
            t._localPosition = source.transform._localPosition;
            t._localRotation = source.transform._localRotation;
            t._localScale = source.transform._localScale;
            if ((object)parent != null)
            {
                t._parent = parent;
                parent._children.Add(t);
            }
            foreach (Component c in source._components)
            {
                if (!(c is Transform) && !c._destroyed)
                {
                    var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    cc._gameObject = copy;
                    if (c is Behaviour b)
                    {
                        ((Behaviour)cc)._enabled = b._enabled;
                    }
                    copy._components.Add(cc);
                    map[c] = cc;
                    pairs.Add((c, cc));
                }
            }
            foreach (Transform child in source.transform._children)
            {
                CloneTree(child._gameObject, t, map, clones, pairs);
            }
            return copy;
        }

        /// <summary>Copies the fields declared below the engine's base classes; references into the copied tree point at the copies.</summary>
        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                if (!_fields.TryGetValue(t, out FieldInfo[] fields))
                {
                    fields = t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .Where(f => !f.IsNotSerialized).ToArray();
                    _fields[t] = fields;
                }
                foreach (FieldInfo f in fields)
                {
                    object value = f.GetValue(from);
                    // The engine does not serialize a script's private objects of plain classes: the copy keeps its own.
                    if (f.IsPublic || value == null || value is Object || value.GetType().IsSerializable || t.Assembly == typeof(Object).Assembly)
                    {
                        f.SetValue(to, CopyValue(value, f.GetValue(to), map));
                    }
                }
            }
        }

        private static object CopyValue(object value, object fresh, Dictionary<object, object> map)
        {
            if (value == null)
            {
                return null;
            }
            if (value is Object o)
            {
                return map.TryGetValue(o, out object mapped) ? mapped : o;
            }
            Type type = value.GetType();
            if (type.IsValueType || value is string || value is Type)
            {
                return value;
            }
            if (value is Delegate)
            {
                return fresh;
            }
            if (map.TryGetValue(value, out object done))
            {
                return done;
            }
            if (value is Array array && array.Rank == 1)
            {
                var copy = (Array)array.Clone();
                map[value] = copy;
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), null, map), i);
                }
                return copy;
            }
            Type definition = type.IsGenericType ? type.GetGenericTypeDefinition() : null;
            // Unity's serializer does not store Dictionary, Queue or HashSet fields, so in a Unity
            // clone such a field keeps what the new object's own initializer set. This stub
            // instead copies the elements into a new collection of the same type.
            if (definition == typeof(List<>) || definition == typeof(Dictionary<,>) || definition == typeof(Queue<>) || definition == typeof(HashSet<>))
            {
                object copy;
                if (value is IDictionary dictionary)
                {
                    var d = (IDictionary)Activator.CreateInstance(type);
                    foreach (DictionaryEntry e in dictionary)
                    {
                        d[CopyValue(e.Key, null, map)] = CopyValue(e.Value, null, map);
                    }
                    copy = d;
                }
                else
                {
                    var items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type.GetGenericArguments()[0]));
                    foreach (object item in (IEnumerable)value)
                    {
                        items.Add(CopyValue(item, null, map));
                    }
                    copy = definition == typeof(List<>) ? items : Activator.CreateInstance(type, items);
                }
                map[value] = copy;
                return copy;
            }
            if (type.IsSerializable && type.Assembly != typeof(object).Assembly)
            {
                object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
                map[value] = copy;
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }

    }
}
