// Stand-in for the Unity engine: colliders, rigidbodies, ray casts against collider boxes and layer names; plain, with no drawing, sound output or physics simulation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private bool m_IsTrigger;

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }

        // World axis-aligned box; a bare Collider has no shape, so it is an empty box at its position.
        public virtual Bounds bounds => WorldBox(Vector3.zero, Vector3.zero);

        // The local box centred on center, placed in the world and scaled, ignoring rotation.
        protected Bounds WorldBox(Vector3 center, Vector3 size)
        {
            Vector3 s = transform.lossyScale;
            // Unity's bounds enclose the rotated shape, so under a rotated transform this box can
            // be smaller than Unity's.
            return new Bounds(transform.TransformPoint(center),
                Vector3.Scale(size, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z))));
        }
    }

    public class BoxCollider : Collider
    {
        [SerializeField] private Vector3 m_Center;
        [SerializeField] private Vector3 m_Size = Vector3.one;

        public Vector3 center { get => m_Center; set => m_Center = value; }
        public Vector3 size { get => m_Size; set => m_Size = value; }
        public override Bounds bounds => WorldBox(m_Center, m_Size);
    }

    public class SphereCollider : Collider
    {
        [SerializeField] private Vector3 m_Center;
        [SerializeField] private float m_Radius = 0.5f;

        public Vector3 center { get => m_Center; set => m_Center = value; }
        public float radius { get => m_Radius; set => m_Radius = value; }
        /// <summary>
        /// Each axis scales the diameter on its own, so a non-uniform scale gives a flattened box;
        /// Unity scales the radius by the largest axis and keeps the sphere round.
        /// </summary>
        public override Bounds bounds => WorldBox(m_Center, Vector3.one * (2f * m_Radius));
    }

    public class CapsuleCollider : Collider
    {
        [SerializeField] private Vector3 m_Center;
        [SerializeField] private float m_Radius = 0.5f;
        [SerializeField] private float m_Height = 2f;
        [SerializeField] private int m_Direction = 1;

        public Vector3 center { get => m_Center; set => m_Center = value; }
        public float radius { get => m_Radius; set => m_Radius = value; }
        public float height { get => m_Height; set => m_Height = value; }
        public int direction { get => m_Direction; set => m_Direction = value; }

        public override Bounds bounds
        {
            get
            {
                float d = 2f * m_Radius, h = Mathf.Max(m_Height, d);
                Vector3 size = m_Direction == 0 ? new Vector3(h, d, d) : m_Direction == 2 ? new Vector3(d, d, h) : new Vector3(d, h, d);
                return WorldBox(m_Center, size);
            }
        }
    }

    public class MeshCollider : Collider
    {
        /// <summary>
        /// This is always a unit box about the position, whatever the mesh; Unity's bounds follow
        /// the mesh's own extent.
        /// </summary>
        public override Bounds bounds => WorldBox(Vector3.zero, Vector3.one);
    }

    public class Rigidbody : Component
    {
        [SerializeField] private bool m_IsKinematic;
        [SerializeField] private float m_Mass = 1f;

        public bool isKinematic { get => m_IsKinematic; set => m_IsKinematic = value; }
        public float mass { get => m_Mass; set => m_Mass = value; }

        // Nothing moves.
        public void AddRelativeForce(Vector3 force, ForceMode mode) { }
    }

    public enum ForceMode { Impulse = 1 }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = ~(1 << 2))
        {
            hit = default;
            Vector3 dir = direction.normalized;
            if (dir.sqrMagnitude == 0f) return false;
            float best = float.PositiveInfinity;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || !c.gameObject.activeInHierarchy || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                // A ray that starts inside a box counts here as a hit at distance 0, while Unity
                // does not report colliders the ray begins inside.
                if (HitBox(c.bounds, origin, dir, maxDistance, out float t) && t < best)
                {
                    best = t;
                    hit = new RaycastHit { collider = c, point = origin + dir * t, distance = t };
                }
            }
            return hit.collider != null;
        }

        // Slab test; an origin inside the box hits at distance 0.
        static bool HitBox(Bounds b, Vector3 o, Vector3 d, float maxDistance, out float tNear)
        {
            Vector3 lo = b.min, hi = b.max;
            tNear = 0f;
            float tFar = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float l = i == 0 ? lo.x : i == 1 ? lo.y : lo.z, h = i == 0 ? hi.x : i == 1 ? hi.y : hi.z;
                if (Mathf.Abs(di) < 1e-8f)
                {
                    if (oi < l || oi > h) return false;
                    continue;
                }
                float t1 = (l - oi) / di, t2 = (h - oi) / di;
                tNear = Mathf.Max(tNear, Mathf.Min(t1, t2));
                tFar = Mathf.Min(tFar, Mathf.Max(t1, t2));
                if (tNear > tFar) return false;
            }
            return true;
        }

        // No collisions are simulated, so there is nothing to ignore.
        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true) { }
    }

    public struct LayerMask
    {
        static readonly string[] s_Names = new string[32];

        static LayerMask()
        {
            s_Names[0] = "Default"; s_Names[1] = "TransparentFX"; s_Names[2] = "Ignore Raycast"; s_Names[4] = "Water";
            s_Names[5] = "UI"; s_Names[8] = "Player"; s_Names[9] = "NPCs"; s_Names[10] = "Ragdoll"; s_Names[11] = "PlayerCollider";
        }

        public static int NameToLayer(string layerName) => layerName == null ? -1 : Array.IndexOf(s_Names, layerName);
    }
}
