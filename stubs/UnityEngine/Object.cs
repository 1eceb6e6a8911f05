// Stand-in for Unity's Object: destroyed objects compare equal to null, Instantiate copies a whole
// hierarchy with its components and points references inside the copy at the copies, Destroy
// happens at the end of the frame. Also the attributes that the scripts put on their fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [Flags]
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1
    }

    public class Object
    {
        private string objectName;
        internal bool destroyed;
        public HideFlags hideFlags;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
                return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override string ToString()
        {
            // Gives the bare name, unlike Unity, which appends the type in parentheses, as in
            // "Cube (UnityEngine.GameObject)".
            return name;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Copy(original, null, null, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Copy(original, null, position, rotation);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Copy(original, parent, null, Quaternion.identity);
        }

        private static T Copy<T>(T original, Transform parent, Vector3? position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            Engine.Build(() =>
            {
                var copy = CopyTree(source, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map)
                {
                    if (pair.Value is Component c && !(c is Transform))
                        Remap(c, map);
                }
                if (parent != null)
                {
                    copy.transform.SetParent(parent, false);
                }
                else
                {
                    copy.transform.position = position ?? source.transform.position;
                    copy.transform.rotation = position.HasValue ? rotation : source.transform.rotation;
                }
            });
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            foreach (var c in source.components)
            {
                if (c is Transform t)
                {
                    if (t is RectTransform r)
                        copy.AddComponent<RectTransform>().sizeDelta = r.sizeDelta;
                    copy.transform.localPosition = t.localPosition;
                    copy.transform.localRotation = t.localRotation;
                    copy.transform.localScale = t.localScale;
                    map[c] = copy.transform;
                    continue;
                }
                // A memberwise copy carries every field, private and unserialized ones too, and
                // shares nested plain objects with the original, unlike Unity, which copies only
                // serialized fields, deep-copies serializable classes, and leaves other fields at
                // their initial values.
                var clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                clone.destroyed = false;
                clone.awoken = false;
                clone.live = false;
                clone.started = false;
                if (clone is MonoBehaviour m)
                    m.routines = new List<Coroutine>();
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (var child in source.transform.children)
                CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        private static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        // Fields of the component's own classes, below the engine's Component.
        private static FieldInfo[] Fields(Type type)
        {
            if (!fieldCache.TryGetValue(type, out var fields))
            {
                var list = new List<FieldInfo>();
                for (var t = type; t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
                fieldCache[type] = fields = list.ToArray();
            }
            return fields;
        }

        private static object Remapped(object value, Dictionary<Object, Object> map)
        {
            return value is Object o && map.TryGetValue(o, out var copy) ? copy : value;
        }

        private static void Remap(Component component, Dictionary<Object, Object> map)
        {
            foreach (var field in Fields(component.GetType()))
            {
                var value = field.GetValue(component);
                if (value is Array array)
                {
                    var copy = (Array)array.Clone();
                    for (var i = 0; i < copy.Length; i++)
                        copy.SetValue(Remapped(copy.GetValue(i), map), i);
                    field.SetValue(component, copy);
                }
                else if (value is IList list && value.GetType().IsGenericType)
                {
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list)
                        copy.Add(Remapped(item, map));
                    field.SetValue(component, copy);
                }
                else
                {
                    field.SetValue(component, Remapped(value, map));
                }
            }
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj != null)
                Engine.QueueDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.kept = true;
        }

        public static T FindObjectOfType<T>()
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>()
        {
            var found = new List<T>();
            foreach (var go in Engine.objects)
            {
                if (!go.destroyed && go.activeInHierarchy)
                    found.AddRange(go.components.OfType<T>());
            }
            return found.ToArray();
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// Both bounds are dropped here, unlike Unity's RangeAttribute, which keeps them in its min
        /// and max fields.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;

        /// <summary>
        /// Only one type is taken here; Unity also has constructors for two and three types, stored
        /// in m_Type1 and m_Type2.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }
}
