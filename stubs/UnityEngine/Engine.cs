// Stand-in for the Unity engine: the object registry, the lifecycle messages, the frame loop,
// coroutines, invokes, destruction and scene loading, driven by UnityHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_StartQueue = new List<MonoBehaviour>();
        static readonly List<Component> s_Deferred = new List<Component>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float time)> s_DestroyQueue = new List<(Object, float)>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly Dictionary<int, (string name, Action build)> s_Scenes = new Dictionary<int, (string, Action)>();
        internal static int s_Deferring;
        internal static bool s_AssetMode;
        static int s_PendingScene = -1;
        internal static Scene s_ActiveScene = new Scene(-1, "");

        class InvokeEntry { public MonoBehaviour owner; public string method; public float next; public float rate; }

        internal static void Register(GameObject go)
        {
            if (s_AssetMode) go.m_IsAsset = true;
            else s_Objects.Add(go);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.gameObject.m_IsAsset) return;
            Enqueue(c);
            if (s_Deferring == 0 && c.gameObject.activeInHierarchy) AwakeAndEnable(c);
        }

        /// <summary>A new scene component waits for Start, and while a scene builds, for Awake too.</summary>
        static void Enqueue(Component c)
        {
            if (c is MonoBehaviour mb) s_StartQueue.Add(mb);
            if (s_Deferring > 0) s_Deferred.Add(c);
        }

        /// <summary>A cloned tree joins the scene: Awake and OnEnable at once when it is active.</summary>
        internal static void Adopt(GameObject root)
        {
            if (root.m_IsAsset) return;
            foreach (var c in root.GetComponentsInChildren<Component>(true))
                Enqueue(c);
            if (s_Deferring == 0 && root.activeInHierarchy) Activate(root);
        }

        internal static Transform ReplaceTransform(GameObject go, Type type)
        {
            var old = go.transform;
            if (old.GetType() == type) return old;
            var t = (Transform)Activator.CreateInstance(type, true);
            t.m_GameObject = go;
            t.localPosition = old.localPosition;
            t.localRotation = old.localRotation;
            t.localScale = old.localScale;
            t.m_Parent = old.m_Parent;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = t;
            foreach (var c in old.m_Children) { c.m_Parent = t; t.m_Children.Add(c); }
            old.m_Destroyed = true;
            go.m_Components[0] = t;
            return t;
        }

        // ---- lifecycle ----

        internal static void Activate(GameObject go)
        {
            if (go.m_IsAsset || s_Deferring > 0) return;
            foreach (var c in go.m_Components.ToArray())
                if (go.activeInHierarchy) AwakeAndEnable(c);
            foreach (var child in go.transform.m_Children.ToArray())
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
        }

        static void AwakeAndEnable(Component c)
        {
            if (c.m_Destroyed) return;
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                SendMessage(c, "Awake");
            }
            if (!c.m_Destroyed && c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy)
                SendMessage(c, "OnEnable");
        }

        internal static void Deactivate(GameObject go)
        {
            if (go.m_IsAsset) return;
            foreach (var c in go.m_Components.ToArray())
            {
                if (c is Behaviour b && b.enabled && c.m_Awoken && !c.m_Destroyed) SendMessage(c, "OnDisable");
                if (c is MonoBehaviour mb) StopCoroutines(mb);
            }
            foreach (var child in go.transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) Deactivate(child.gameObject);
        }

        static MethodInfo FindMessage(Type type, string name)
        {
            if (s_Messages.TryGetValue((type, name), out var found)) return found;
            MethodInfo m = null;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            s_Messages[(type, name)] = m;
            return m;
        }

        /// <summary>Awake, Start, Update and the rest reach MonoBehaviours only, as in Unity.</summary>
        internal static void SendMessage(Component c, string name)
        {
            if (!(c is MonoBehaviour)) return;
            var m = FindMessage(c.GetType(), name);
            if (m != null) Call(c, m, null);
        }

        /// <summary>An exception in a script is logged and the frame goes on, as in Unity.</summary>
        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            return null;
        }

        // ---- queries ----

        internal static IEnumerable<Object> FindActive(Type type)
        {
            foreach (var go in s_Objects.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                if (type == typeof(GameObject)) { yield return go; continue; }
                foreach (var c in go.m_Components.ToArray())
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        // ---- destruction ----

        internal static void QueueDestroy(Object obj, float t)
        {
            s_DestroyQueue.Add((obj, t <= 0 ? float.NegativeInfinity : Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            // Unity refuses to destroy a Transform and logs an error instead; this stub destroys
            // the Transform's whole GameObject.
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Transform tr) DestroyGameObject(tr.gameObject);
            else if (obj is Component c) DestroyComponent(c);
            else obj.m_Destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.m_Destroyed) return;
            if (!go.m_IsAsset && go.activeInHierarchy) Deactivate(go);
            SendDestroy(go);
            var t = go.transform;
            if (t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
            t.m_Parent = null;
            MarkDestroyed(go);
        }

        static void SendDestroy(GameObject go)
        {
            foreach (var c in go.m_Components.ToArray())
                if (c.m_Awoken && !c.m_Destroyed) SendMessage(c, "OnDestroy");
            foreach (var child in go.transform.m_Children.ToArray())
                SendDestroy(child.gameObject);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            s_Objects.Remove(go);
            foreach (var c in go.m_Components)
            {
                c.m_Destroyed = true;
                if (c is MonoBehaviour mb) { StopCoroutines(mb); CancelInvokes(mb); }
            }
            foreach (var child in go.transform.m_Children.ToArray())
                MarkDestroyed(child.gameObject);
        }

        static void DestroyComponent(Component c)
        {
            if (c is Behaviour b && b.enabled && c.m_Awoken && c.gameObject.activeInHierarchy) SendMessage(c, "OnDisable");
            if (c.m_Awoken) SendMessage(c, "OnDestroy");
            c.gameObject.m_Components.Remove(c);
            c.m_Destroyed = true;
            if (c is MonoBehaviour mb) { StopCoroutines(mb); CancelInvokes(mb); }
        }

        // ---- coroutines and invokes ----

        internal static void StartCoroutine(Coroutine co)
        {
            if (co.m_Owner == null || !co.m_Owner.gameObject.activeInHierarchy)
            {
                // Unity's message also names the inactive object in quotes; this one leaves the
                // name out.
                Debug.LogError("Coroutine couldn't be started because the the game object is inactive!");
                co.m_Done = true;
                return;
            }
            s_Coroutines.Add(co);
            Advance(co);
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in s_Coroutines)
                if (ReferenceEquals(co.m_Owner, owner)) co.m_Stopped = true;
        }

        static void Advance(Coroutine co)
        {
            while (!co.m_Stopped)
            {
                if (co.m_Stack.Count == 0) { co.m_Done = true; return; }
                var top = co.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.m_Done = true; return; }
                if (!more) { co.m_Stack.Pop(); continue; }
                co.m_ResumeFrame = Time.frameCount;
                co.m_ResumeTime = -1f;
                switch (top.Current)
                {
                    case IEnumerator nested: co.m_Stack.Push(nested); continue;
                    case Coroutine other: co.m_WaitFor = other; return;
                    case WaitForSeconds w: co.m_Realtime = false; co.m_ResumeTime = Time.time + w.m_Seconds; return;
                    case WaitForSecondsRealtime w: co.m_Realtime = true; co.m_ResumeTime = Time.unscaledTime + w.m_Seconds; return;
                    default: return;
                }
            }
        }

        static void TickCoroutines()
        {
            foreach (var co in s_Coroutines.ToArray())
            {
                if (co.m_Done || co.m_Stopped || co.m_Owner.m_Destroyed) { s_Coroutines.Remove(co); continue; }
                if (co.m_WaitFor != null)
                {
                    if (!co.m_WaitFor.m_Done && !co.m_WaitFor.m_Stopped) continue;
                    co.m_WaitFor = null;
                }
                else if (Time.frameCount <= co.m_ResumeFrame) continue;
                else if (co.m_ResumeTime >= 0 && (co.m_Realtime ? Time.unscaledTime : Time.time) < co.m_ResumeTime) continue;
                Advance(co);
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            s_Invokes.Add(new InvokeEntry { owner = owner, method = method, next = Time.time + time, rate = rate });
        }

        internal static void CancelInvokes(MonoBehaviour owner) { s_Invokes.RemoveAll(i => ReferenceEquals(i.owner, owner)); }

        static void TickInvokes()
        {
            foreach (var inv in s_Invokes.ToArray())
            {
                if (inv.owner.m_Destroyed) { s_Invokes.Remove(inv); continue; }
                if (Time.time < inv.next || !inv.owner.gameObject.activeInHierarchy) continue;
                SendMessage(inv.owner, inv.method);
                if (inv.rate > 0) inv.next += inv.rate;
                else s_Invokes.Remove(inv);
            }
        }

        // ---- frames and scenes ----

        internal static void Step(float dt)
        {
            Time.Advance(dt);
            Input.BeginFrame();

            foreach (var mb in s_StartQueue.ToArray())
            {
                if (mb.m_Destroyed) { s_StartQueue.Remove(mb); continue; }
                if (!mb.m_Awoken || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                s_StartQueue.Remove(mb);
                mb.m_Started = true;
                SendMessage(mb, "Start");
            }

            // Unity runs FixedUpdate zero or more times per frame on a fixed timestep; this stub
            // runs it exactly once per Step, whatever dt is.
            RunMessage("FixedUpdate");
            RunMessage("Update");
            TickCoroutines();
            TickInvokes();
            RunMessage("LateUpdate");

            Input.EndFrame();
            foreach (var d in s_DestroyQueue.ToArray())
            {
                if (d.time > Time.time) continue;
                s_DestroyQueue.Remove(d);
                DestroyNow(d.obj);
            }
            if (s_PendingScene >= 0)
            {
                int index = s_PendingScene;
                s_PendingScene = -1;
                LoadSceneNow(index);
            }
        }

        static void RunMessage(string name)
        {
            foreach (var go in s_Objects.ToArray())
                foreach (var c in go.m_Components.ToArray())
                    if (c is MonoBehaviour mb && mb.m_Started && !mb.m_Destroyed && mb.enabled && go.activeInHierarchy)
                        SendMessage(mb, name);
        }

        internal static void RequestScene(int index)
        {
            if (!s_Scenes.ContainsKey(index))
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded because it is not in the build settings");
                return;
            }
            s_PendingScene = index;
        }

        internal static int SceneIndex(string name)
        {
            foreach (var kv in s_Scenes)
                if (kv.Value.name == name) return kv.Key;
            return -1;
        }

        /// <summary>Every object not kept is destroyed, then the scene is built and woken as one.</summary>
        static void LoadSceneNow(int index)
        {
            Unload(s_Objects.FindAll(go => !go.m_Destroyed && go.transform.m_Parent == null && !go.m_Kept));
            var scene = s_Scenes[index];
            s_ActiveScene = new Scene(index, scene.name);
            UnityHost.Remember("scene", scene.name);
            Build(scene.build);
            SceneManager.RaiseSceneLoaded(s_ActiveScene);
        }

        /// <summary>As Unity unloads a scene: every OnDisable, then every OnDestroy, while all still exist.</summary>
        static void Unload(List<GameObject> roots)
        {
            foreach (var go in roots) if (go.activeInHierarchy) Deactivate(go);
            foreach (var go in roots) SendDestroy(go);
            foreach (var go in roots) MarkDestroyed(go);
        }

        /// <summary>Objects made inside build are woken only after it returns, as a loaded scene is.</summary>
        internal static void Build(Action build)
        {
            s_Deferring++;
            try { build(); }
            finally { s_Deferring--; }
            if (s_Deferring > 0) return;
            var pending = s_Deferred.ToArray();
            s_Deferred.Clear();
            foreach (var c in pending)
                if (!c.m_Destroyed && c.gameObject.activeInHierarchy) AwakeAndEnable(c);
        }

        internal static void Reset()
        {
            Unload(s_Objects.FindAll(go => !go.m_Destroyed && go.transform.m_Parent == null));
            s_Objects.Clear();
            s_StartQueue.Clear();
            s_Deferred.Clear();
            s_Coroutines.Clear();
            s_DestroyQueue.Clear();
            s_Invokes.Clear();
            s_Scenes.Clear();
            s_PendingScene = -1;
            s_ActiveScene = new Scene(-1, "");
            SceneManager.ClearHandlers();
            Time.Reset();
            Input.EndFrame();
        }
    }
}
