// Stand-in for the Unity engine (UnityEngine): colliders, trigger overlaps (AABB) and Linecast. Not the real engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        public override Bounds bounds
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
        public float distance;
        public Collider collider;
        public Transform transform => collider != null ? collider.transform : null;
    }

    public static class Physics
    {
        static Collider[] Live()
        {
            return Engine.comps.OfType<Collider>().Where(c => c.enabled && !c.destroyed && Engine.Live(c.go, false)).ToArray();
        }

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
                        if (c is MonoBehaviour && !c.destroyed && !p[1 - k].destroyed)
                            Engine.Call(c, Engine.Method(c.GetType(), "OnTriggerEnter", 1), p[1 - k]);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) => Linecast(start, end, out hitInfo, -1);
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 d = end - start;
            float best = float.MaxValue;
            foreach (Collider c in Live())
            {
                if ((layerMask & (1 << c.go.layer)) == 0) continue;
                Bounds b = c.bounds;
                if (b.Contains(start)) continue;
                float t0 = 0, t1 = 1;
                for (int a = 0; a < 3 && t0 <= t1; a++)
                {
                    float s = a == 0 ? start.x : a == 1 ? start.y : start.z, v = a == 0 ? d.x : a == 1 ? d.y : d.z;
                    float lo = a == 0 ? b.min.x : a == 1 ? b.min.y : b.min.z, hi = a == 0 ? b.max.x : a == 1 ? b.max.y : b.max.z;
                    if (Math.Abs(v) < 1e-9f) { if (s < lo || s > hi) t0 = 2; continue; }
                    float u = (lo - s) / v, w = (hi - s) / v;
                    t0 = Math.Max(t0, Math.Min(u, w)); t1 = Math.Min(t1, Math.Max(u, w));
                }
                if (t0 > t1 || t0 >= best) continue;
                best = t0;
                hitInfo = new RaycastHit { point = start + d * t0, distance = d.magnitude * t0, collider = c };
            }
            return hitInfo.collider != null;
        }
    }
}
