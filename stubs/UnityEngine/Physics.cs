// Stand-in for the Unity engine (UnityEngine): colliders, trigger overlaps (AABB) and Linecast. Not the real engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        /// <summary>
        /// A plain Collider gets a zero-size box at its transform position in this stub, while
        /// Unity gives the world-space bounds of the real shape.
        /// </summary>
        internal virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override Bounds bounds
        {
            get
            {
                Vector3 min = Vector3.one * float.MaxValue, max = -min;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 c = transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1)));
                    min = new Vector3(Math.Min(min.x, c.x), Math.Min(min.y, c.y), Math.Min(min.z, c.z));
                    max = new Vector3(Math.Max(max.x, c.x), Math.Max(max.y, c.y), Math.Max(max.z, c.z));
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        internal Collider collider;
    }

    public static class Physics
    {
        static Collider[] Live() => Engine.comps.OfType<Collider>().Where(c => c.enabled && c.live).ToArray();

        /// <summary>
        /// Triggers here fire on box overlap with no Rigidbody needed, and only OnTriggerEnter is
        /// sent; Unity needs a Rigidbody on one side and also sends OnTriggerStay and
        /// OnTriggerExit.
        /// </summary>
        internal static void Step()
        {
            Collider[] cs = Live();
            var now = new HashSet<long>();
            var fire = new List<Collider[]>();
            for (int i = 0; i < cs.Length; i++)
                for (int j = i + 1; j < cs.Length; j++)
                {
                    Collider a = cs[i], b = cs[j];
                    if (a.go == b.go || !(a.isTrigger || b.isTrigger) || !a.bounds.Intersects(b.bounds)) continue;
                    long key = ((long)Math.Min(a.id, b.id) << 32) | (uint)Math.Max(a.id, b.id);
                    now.Add(key);
                    if (!Engine.overlaps.Contains(key)) fire.Add(new[] { a, b });
                }
            Engine.overlaps = now;
            foreach (Collider[] p in fire)
                for (int k = 0; k < 2; k++)
                    foreach (Component c in p[k].go.comps.ToArray())
                        if (c is MonoBehaviour && c.go != null && p[1 - k].go != null) Engine.Call(c, "OnTriggerEnter", 1, p[1 - k]);
        }

        // Nearest hit of the segment with the box of a live collider whose layer is in the mask.
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 d = end - start;
            float best = float.MaxValue;
            foreach (Collider c in Live())
            {
                Bounds b = c.bounds;
                if ((layerMask & (1 << c.go.layer)) == 0 || b.Contains(start)) continue;
                float t0 = 0, t1 = 1;
                for (int a = 0; a < 3 && t0 <= t1; a++)
                {
                    float s = start[a], v = d[a], lo = b.min[a], hi = b.max[a];
                    if (Math.Abs(v) < 1e-9f) { if (s < lo || s > hi) t0 = 2; continue; }
                    float u = (lo - s) / v, w = (hi - s) / v;
                    t0 = Math.Max(t0, Math.Min(u, w)); t1 = Math.Min(t1, Math.Max(u, w));
                }
                if (t0 > t1 || t0 >= best) continue;
                best = t0;
                hitInfo = new RaycastHit { point = start + d * t0, collider = c };
            }
            return hitInfo.collider != null;
        }
    }
}
