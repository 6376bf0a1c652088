// Stand-in for the engine's serializer: which fields it keeps, the non-null start it gives them,
// Instantiate's deep copy and JsonUtility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute()
        {
        }

        public SpaceAttribute(float height)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    /// <summary>
    /// The limits are dropped here; Unity's RangeAttribute keeps them in its min and max fields for
    /// the inspector, and Header and Space likewise keep their text and height.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is dropped here; Unity's attribute keeps it, and adding such a component in the
        /// engine also adds the required one.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    internal static class Serialization
    {
        private static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>The fields the engine serializes: public or [SerializeField], not static, not [NonSerialized].</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (!_fields.TryGetValue(type, out FieldInfo[] fields))
            {
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)))
                        {
                            continue;
                        }
                        // Any field type passes here, dictionaries and delegates included; Unity
                        // keeps only fields of types its serializer supports, such as primitives,
                        // strings, enums, engine objects, arrays, lists and [Serializable] classes
                        // and structs.
                        if (f.IsPublic || f.IsDefined(typeof(SerializeField)) || EngineState(t))
                        {
                            list.Add(f);
                        }
                    }
                }
                fields = list.ToArray();
                _fields[type] = fields;
            }
            return fields;
        }

        // The stand-ins' own components keep their state in private fields that a copy must keep.
        private static bool EngineState(Type declaring) =>
            declaring.Assembly == typeof(Object).Assembly && declaring != typeof(Object) && declaring != typeof(Component)
            && declaring != typeof(Behaviour) && declaring != typeof(MonoBehaviour) && declaring != typeof(Transform)
            && declaring != typeof(GameObject);

        internal static bool IsPlainSerializable(Type t) =>
            t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false)
            && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null;

        /// <summary>Lists, arrays and [Serializable] classes start non-null, as the serializer leaves them.</summary>
        internal static void InitialiseFields(object target)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null || f.FieldType.IsValueType)
                {
                    continue;
                }
                Type t = f.FieldType;
                if (t.IsArray)
                {
                    f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                }
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                {
                    f.SetValue(target, Activator.CreateInstance(t));
                }
                else if (IsPlainSerializable(t) && !(target.GetType() == t))
                {
                    object value = Activator.CreateInstance(t);
                    f.SetValue(target, value);
                }
            }
        }

        internal static void FromJsonOverwrite(JsonElement json, object target)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                if (json.TryGetProperty(f.Name, out JsonElement value))
                {
                    f.SetValue(target, ReadValue(value, f.FieldType, f.GetValue(target)));
                }
            }
        }

        private static object ReadValue(JsonElement json, Type type, object existing)
        {
            if (type == typeof(string))
            {
                return json.GetString();
            }
            if (type == typeof(bool))
            {
                return json.ValueKind == JsonValueKind.True || (json.ValueKind == JsonValueKind.Number && json.GetInt32() != 0);
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, json.GetInt32());
            }
            if (type.IsPrimitive)
            {
                return Convert.ChangeType(json.GetDouble(), type);
            }
            if (type.IsArray)
            {
                Type element = type.GetElementType();
                JsonElement[] items = json.EnumerateArray().ToArray();
                Array array = Array.CreateInstance(element, items.Length);
                for (int i = 0; i < items.Length; i++)
                {
                    array.SetValue(ReadValue(items[i], element, null), i);
                }
                return array;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type element = type.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement item in json.EnumerateArray())
                {
                    list.Add(ReadValue(item, element, null));
                }
                return list;
            }
            object target = existing ?? Activator.CreateInstance(type);
            FromJsonOverwrite(json, target);
            return target;
        }
    }

    public static class JsonUtility
    {
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using JsonDocument doc = JsonDocument.Parse(json);
            Serialization.FromJsonOverwrite(doc.RootElement, objectToOverwrite);
        }

        public static T FromJson<T>(string json)
        {
            // T is created with Activator whatever it is; Unity's JsonUtility.FromJson refuses
            // MonoBehaviour and ScriptableObject types, which need FromJsonOverwrite on an
            // existing instance.
            object target = Activator.CreateInstance(typeof(T));
            FromJsonOverwrite(json, target);
            return (T)target;
        }
    }

    /// <summary>Instantiate's deep copy: objects, children and components, references inside the copy pointed at the copies.</summary>
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = CopyHierarchy(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, (Component)pair.Value, map);
                }
            }
            if (parent != null)
            {
                clone.transform.SetParent(parent, false);
            }
            // The copy was built inactive, so that no message runs before every reference is in place.
            clone.SetActive(source.activeSelf);
            return map[original];
        }

        private static FieldInfo[] SerializedFields(Type t) => Serialization.SerializedFields(t);

        private static GameObject CopyHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.SetActive(false);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.isPlaceholder = source.isPlaceholder;
            map[source] = copy;
            if (source.transform is RectTransform)
            {
                copy.ReplaceTransform(new RectTransform());
            }
            map[source.transform] = copy.transform;
            foreach (Component c in source.Components)
            {
                if (!(c is Transform))
                {
                    var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.Attach(cc, false);
                    map[c] = cc;
                }
            }
            foreach (Transform child in source.transform.Children())
            {
                GameObject childCopy = CopyHierarchy(child.gameObject, map);
                childCopy.transform.SetParent(copy.transform, false);
                childCopy.SetActive(child.gameObject.activeSelf);
            }
            Transform st = source.transform;
            copy.transform._localPosition = st._localPosition;
            copy.transform._localRotation = st._localRotation;
            copy.transform._localScale = st._localScale;
            if (st is RectTransform)
            {
                foreach (FieldInfo f in SerializedFields(typeof(RectTransform)))
                {
                    f.SetValue(copy.transform, f.GetValue(st));
                }
            }
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour fb && to is Behaviour tb)
            {
                tb.enabled = fb.enabled;
            }
            foreach (FieldInfo f in SerializedFields(from.GetType()))
            {
                f.SetValue(to, CopyValue(f.GetValue(from), map));
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _:
                    return value;
                case Delegate d:
                    return Remap(d, map);
                case Array array:
                {
                    var copy = (Array)array.Clone();
                    for (int i = 0; i < copy.Length; i++)
                    {
                        copy.SetValue(CopyValue(array.GetValue(i), map), i);
                    }
                    return copy;
                }
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                {
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                    {
                        copy.Add(CopyValue(item, map));
                    }
                    return copy;
                }
            }
            Type type = value.GetType();
            // A struct is returned as it is, so an Object reference held in a [Serializable]
            // struct field still points at the original; Unity serializes such structs and would
            // point that reference at the copy.
            if (type.IsValueType || !Serialization.IsPlainSerializable(type))
            {
                return value;
            }
            object result = Activator.CreateInstance(type);
            // The base classes' fields too: a UnityEvent's listeners are kept in its base class.
            for (Type t = type; t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(result, CopyValue(f.GetValue(value), map));
                }
            }
            return result;
        }

        // A listener set on a copied object (as the inspector would) calls the copy.
        private static Delegate Remap(Delegate d, Dictionary<Object, Object> map)
        {
            Delegate result = null;
            foreach (Delegate single in d.GetInvocationList())
            {
                Delegate mapped = single;
                if (single.Target is Object o && map.TryGetValue(o, out Object copy))
                {
                    mapped = Delegate.CreateDelegate(single.GetType(), copy, single.Method);
                }
                result = Delegate.Combine(result, mapped);
            }
            return result;
        }
    }
}
