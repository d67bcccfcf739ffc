// What Unity's scene files would hold, made in code: UI nodes, windows and components with their
// inspector fields filled.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class Build
    {
        static readonly Type[] Parts = { typeof(Text), typeof(Image), typeof(Button), typeof(Slider), typeof(Toggle), typeof(RectTransform), typeof(Animator) };

        public static GameObject Node(Transform parent, string name, bool active = true)
        {
            var go = new GameObject(name);
            go.AddComponent<RectTransform>();
            if (parent != null) go.transform.SetParent(parent, false);
            go.SetActive(active);
            return go;
        }

        public static T Add<T>(Transform parent, string name = null) where T : Component
        {
            return Node(parent, name ?? typeof(T).Name).AddComponent<T>();
        }

        public static GameObject Object(string name, Vector3 position, Transform parent = null)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            go.transform.position = position;
            return go;
        }

        public static Text Label(Transform parent, string name, string text)
        {
            var label = Add<Text>(parent, name);
            label.text = text;
            return label;
        }

        public static Button Button(Transform parent, string name, Action onClick)
        {
            var button = Add<Button>(parent, name);
            button.onClick.AddListener(() => onClick());
            return button;
        }

        /// <summary>A hidden window, wired as its inspector would be.</summary>
        public static T Window<T>(Transform canvas, params (string field, int count)[] counts) where T : WindowPopup
        {
            return Hide(Wire(Add<T>(canvas), counts));
        }

        /// <summary>A window as the scene holds it before it is opened: its CanvasGroup hidden.</summary>
        public static T Hide<T>(T window) where T : WindowPopup
        {
            var group = window.GetComponent<CanvasGroup>();
            group.alpha = 0f;
            group.interactable = group.blocksRaycasts = false;
            return window;
        }

        /// <summary>Fills each empty public UI field with a child named after it (arrays get one element
        /// unless counts say more), gives each event field its event, as Unity's loader does, and each
        /// public Button_ method a button that calls it.</summary>
        public static T Wire<T>(T c, params (string field, int count)[] counts) where T : Component
        {
            foreach (var f in c.GetType().GetFields().Where(f => !f.IsStatic && f.GetValue(c) == null))
            {
                if (typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(f.FieldType))
                {
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
                    continue;
                }
                var type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
                if (type != typeof(GameObject) && !Parts.Contains(type)) continue;
                Func<string, object> make = n => type == typeof(GameObject) ? Node(c.transform, n) : (object)Node(c.transform, n).AddComponent(type);
                if (!f.FieldType.IsArray) { f.SetValue(c, make(f.Name)); continue; }
                int n = counts.Where(x => x.field == f.Name).Select(x => x.count).DefaultIfEmpty(1).First();
                var array = Array.CreateInstance(type, n);
                for (int i = 0; i < n; i++) array.SetValue(make(f.Name + i), i);
                f.SetValue(c, array);
            }
            foreach (var m in c.GetType().GetMethods().Where(m => m.Name.StartsWith("Button_") && m.GetParameters().Length == 0))
                Button(c.transform, m.Name, () => m.Invoke(c, null));
            return c;
        }

        public static T Collider<T>(GameObject go, bool trigger = false) where T : Collider
        {
            var collider = go.AddComponent<T>();
            collider.isTrigger = trigger;
            return collider;
        }
    }
}
