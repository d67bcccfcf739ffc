// Stand-in for the Unity engine: Resources.Load over the prefabs that the host registers and the
// JSON assets under Resources/ beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_Registered = new Dictionary<string, Object>();
        static readonly Dictionary<(string, Type), Object> s_Loaded = new Dictionary<(string, Type), Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        /// <summary>A registered prefab, else a ScriptableObject or TextAsset read from Resources/path.json; null when neither exists.</summary>
        public static Object Load(string path, Type type)
        {
            if (s_Registered.TryGetValue(path, out var asset))
            {
                if (typeof(Component).IsAssignableFrom(type) && asset is GameObject go) return go.GetComponent(type);
                return type.IsInstanceOfType(asset) ? asset : null;
            }
            if (s_Loaded.TryGetValue((path, type), out var loaded)) return loaded;
            // Assets that aren't registered are read from Resources/<path>.json beside the program
            // and cached per path and type, whereas Unity loads them from Resources folders packed
            // into the build.
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            var text = File.ReadAllText(file);
            Object result;
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                result = ScriptableObject.CreateInstance(type);
                using (var doc = JsonDocument.Parse(text)) Cloner.FillFromJson(result, doc.RootElement);
            }
            else if (type.IsAssignableFrom(typeof(TextAsset))) result = new TextAsset { text = text };
            else return null;
            result.name = Path.GetFileName(path);
            s_Loaded[(path, type)] = result;
            return result;
        }

        internal static void Reset()
        {
            s_Registered.Clear();
            s_Loaded.Clear();
        }
    }
}
