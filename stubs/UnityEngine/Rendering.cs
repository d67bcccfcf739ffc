// Stand-in for the Unity engine: cameras, screen, materials, renderers, sprites, textures, animators, particles, canvas groups, gizmos and the cursor; plain, with no drawing, sound output or physics simulation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] private float m_FieldOfView = 60f;

        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }

        // Perspective projection of a world point to pixels; z is the depth in camera space.
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            // This is always a perspective projection over the whole screen; Unity also uses the
            // camera's viewport rect and orthographic mode, and lets code change the field of
            // view, which has no setter here.
            Vector3 p = transform.InverseTransformPoint(world);
            float w = Screen.width, h = Screen.height;
            float tanHalf = Mathf.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector3((p.x / (p.z * tanHalf * (w / h)) + 1f) * 0.5f * w,
                               (p.y / (p.z * tanHalf) + 1f) * 0.5f * h, p.z);
        }
    }

    public static class Screen
    {
        public static float dpi => UnityHost.ScreenDpi;
        public static int width => UnityHost.ScreenWidth;
        public static int height => UnityHost.ScreenHeight;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();

        public Material() { }

        public Material(Material source)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));
            name = source.name;
            foreach (var kv in source.m_Colors) m_Colors[kv.Key] = kv.Value;
            foreach (var kv in source.m_Offsets) m_Offsets[kv.Key] = kv.Value;
        }

        public void SetColor(string name, Color value) { m_Colors[name] = value; }
        public Color GetColor(string name) => m_Colors.TryGetValue(name, out Color c) ? c : default;
        public void SetTextureOffset(string name, Vector2 value) { m_Offsets[name] = value; }
        public Vector2 GetTextureOffset(string name) => m_Offsets.TryGetValue(name, out Vector2 v) ? v : default;
    }

    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private Material m_SharedMaterial;

        Material m_Instance;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public Material sharedMaterial { get => m_SharedMaterial; set => m_SharedMaterial = value; }

        // The first read swaps the shared material for this renderer's own copy.
        public Material material
        {
            get
            {
                if (m_Instance != null && m_Instance == m_SharedMaterial) return m_Instance;
                m_Instance = m_SharedMaterial != null
                    ? new Material(m_SharedMaterial) { name = m_SharedMaterial.name + " (Instance)" }
                    : new Material();
                m_SharedMaterial = m_Instance;
                return m_Instance;
            }
            set { m_SharedMaterial = value; m_Instance = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Sprite : Object
    {
        public Sprite() { }
    }

    public class Texture2D : Object
    {
        [SerializeField] private int m_Width;
        [SerializeField] private int m_Height;

        public Texture2D() { }
        public Texture2D(int width, int height) { m_Width = width; m_Height = height; }

        public int width { get => m_Width; set => m_Width = value; }
        public int height { get => m_Height; set => m_Height = value; }
    }

    public class Animator : Behaviour
    {
        readonly HashSet<string> m_Triggers = new HashSet<string>();
        readonly Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();

        /// <summary>
        /// A trigger stays set for good here; Unity clears it when a transition uses it, and it has
        /// no IsTriggerSet.
        /// </summary>
        public void SetTrigger(string name) { m_Triggers.Add(name); }
        public bool IsTriggerSet(string name) => m_Triggers.Contains(name);
        public void SetBool(string name, bool value) { m_Bools[name] = value; }
        public bool GetBool(string name) => m_Bools.TryGetValue(name, out bool b) && b;
    }

    public class ParticleSystem : Component
    {
        public float time { get; set; }

        public void Simulate(float t, bool withChildren = true, bool restart = true)
        {
            // Only the time value changes; unlike Unity, no particles are emitted, moved or drawn.
            ParticleSystem[] systems = withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
            foreach (ParticleSystem ps in systems)
                ps.time = restart ? t : ps.time + t;
        }
    }

    public class CanvasGroup : Component
    {
        [SerializeField] private float m_Alpha = 1f;
        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private bool m_BlocksRaycasts = true;

        public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public bool blocksRaycasts { get => m_BlocksRaycasts; set => m_BlocksRaycasts = value; }
    }

    // Nothing is drawn.
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        /// <summary>
        /// Setting these only stores the value; Unity hides, locks or confines the real cursor.
        /// </summary>
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }
}
