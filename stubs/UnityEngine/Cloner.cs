// Stand-in for the Unity engine: what Unity's serializer does for Instantiate (a deep copy of a
// GameObject tree's serialized fields) and for assets read from JSON files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Dictionary<(Type, string), Object> s_Placeholders = new Dictionary<(Type, string), Object>();

        internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var root = CreateTree(src, map);
            root.name = src.name + "(Clone)";
            foreach (var pair in map)
                if (pair.Key is Component c) CopyFields(c, pair.Value, c.GetType(), map);

            var rt = root.transform;
            if (position.HasValue)
            {
                rt.localPosition = position.Value;
                rt.localRotation = rotation.Value;
            }
            else if (parent == null || worldStays)
            {
                rt.localPosition = src.transform.position;
                rt.localRotation = src.transform.rotation;
                rt.localScale = src.transform.lossyScale;
            }
            if (parent != null)
            {
                if (worldStays) rt.SetParent(parent, true);
                else { rt.m_Parent = parent; parent.m_Children.Add(rt); }
            }
            Engine.Adopt(root);
            return (Object)map[original];
        }

        static GameObject CreateTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, src.transform.GetType());
            go.tag = src.tag;
            go.layer = src.layer;
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(clone);
                map[c] = clone;
            }
            foreach (var child in src.transform.m_Children)
            {
                var cc = CreateTree(child.gameObject, map).transform;
                cc.m_Parent = go.transform;
                go.transform.m_Children.Add(cc);
            }
            return go;
        }

        // ---- Unity's serialization rules ----

        static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return IsSerializableType(f.FieldType);
        }

        static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return true;
            return (t.Attributes & TypeAttributes.Serializable) != 0;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f)) yield return f;
        }

        static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map)
        {
            foreach (var f in SerializedFields(type))
                f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        /// <summary>References into the cloned tree point at the clones; containers and plain classes are copied.</summary>
        static object CopyValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                // Every null stays null here, unlike Unity's serializer, which gives the clone an
                // empty string, array or List, or a default-built plain serializable class, in
                // place of a null; only Object references keep null there.
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _: return value;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) copy.Add(CopyValue(item, map));
                    return copy;
            }
            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || (type.IsValueType && type.Assembly == typeof(Object).Assembly)) return value;
            // A boxed struct is already a copy; its reference fields are remapped in place.
            var result = type.IsValueType ? value : Activator.CreateInstance(type, true);
            // Fields are copied by the value's runtime type and to any depth, unlike Unity, which
            // without SerializeReference rebuilds a plain class as the field's declared type and
            // stops nesting at depth 10.
            CopyFields(value, result, type, map);
            return result;
        }

        // ---- JSON assets ----

        /// <summary>Fills an asset's serialized fields from JSON; an asset reference is a name and gives a blank placeholder.</summary>
        internal static void FillFromJson(object target, JsonElement json)
        {
            foreach (var f in SerializedFields(target.GetType()))
                if (json.TryGetProperty(f.Name, out var value))
                    f.SetValue(target, FromJson(value, f.FieldType));
        }

        static object FromJson(JsonElement e, Type t)
        {
            if (e.ValueKind == JsonValueKind.Null) return null;
            if (t == typeof(string)) return e.GetString();
            if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt32());
            if (t == typeof(bool)) return e.GetBoolean();
            if (t.IsPrimitive) return Convert.ChangeType(e.GetDouble(), t, System.Globalization.CultureInfo.InvariantCulture);
            if (typeof(Object).IsAssignableFrom(t)) return e.ValueKind == JsonValueKind.String ? Placeholder(t, e.GetString()) : null;
            if (t.IsArray)
            {
                var items = new List<JsonElement>(e.EnumerateArray());
                var arr = Array.CreateInstance(t.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) arr.SetValue(FromJson(items[i], t.GetElementType()), i);
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var item in e.EnumerateArray()) list.Add(FromJson(item, t.GetGenericArguments()[0]));
                return list;
            }
            var obj = Activator.CreateInstance(t, true);
            FillFromJson(obj, e);
            return obj;
        }

        /// <summary>One blank asset per type and name, standing in for missing art and sound.</summary>
        internal static Object Placeholder(Type type, string name)
        {
            if (!s_Placeholders.TryGetValue((type, name), out var asset))
            {
                asset = (Object)Activator.CreateInstance(type, true);
                asset.name = name;
                s_Placeholders[(type, name)] = asset;
            }
            return asset;
        }
    }
}
