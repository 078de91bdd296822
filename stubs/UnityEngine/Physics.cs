// Stand-in for the Unity engine (UnityEngine): simple physics with axis-aligned boxes and spheres,
// ray casts, rigid bodies that fall and rest on what is below them, and trigger entries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        internal virtual Vector3 Extents { get { return Vector3.zero; } }
        internal Vector3 Min { get { return WorldCenter - Extents; } }
        internal Vector3 Max { get { return WorldCenter + Extents; } }
        internal virtual bool Contains(Vector3 p) { return false; }
        internal virtual bool RayHit(Vector3 o, Vector3 d, out float distance) { distance = 0; return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Vector3 Extents
        {
            get { var s = Vector3.Scale(size, transform.lossyScale) * 0.5f; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); }
        }

        internal override bool Contains(Vector3 p)
        {
            Vector3 min = Min, max = Max;
            return p.x > min.x && p.x < max.x && p.y > min.y && p.y < max.y && p.z > min.z && p.z < max.z;
        }

        internal override bool RayHit(Vector3 o, Vector3 d, out float distance)
        {
            float near = 0f, far = float.PositiveInfinity;
            Vector3 min = Min, max = Max;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                if (Math.Abs(di) < 1e-8f)
                {
                    if (oi < lo || oi > hi) { distance = 0; return false; }
                    continue;
                }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal float WorldRadius
        {
            get { var s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }

        internal override Vector3 Extents { get { return Vector3.one * WorldRadius; } }
        internal override bool Contains(Vector3 p) { return (p - WorldCenter).magnitude < WorldRadius; }

        internal override bool RayHit(Vector3 o, Vector3 d, out float distance)
        {
            Vector3 oc = o - WorldCenter;
            float b = Vector3.Dot(oc, d), c = oc.sqrMagnitude - WorldRadius * WorldRadius, disc = b * b - c;
            distance = disc < 0 ? 0 : -b - (float)Math.Sqrt(disc);
            return disc >= 0 && distance >= 0;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> _touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders()
        {
            return UnityHost.LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g._components).OfType<Collider>().Where(c => c.enabled).ToList();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(origin, direction, out hitInfo, float.PositiveInfinity);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            Vector3 d = direction.normalized;
            foreach (var c in Colliders())
            {
                float distance;
                if (c.isTrigger || c.Contains(origin) || !c.RayHit(origin, d, out distance)) continue;
                if (distance <= maxDistance && distance < hitInfo.distance)
                    hitInfo = new RaycastHit { point = origin + d * distance, distance = distance, collider = c };
            }
            return hitInfo.collider != null;
        }

        static bool Overlap(Collider a, Collider b)
        {
            var sa = a as SphereCollider;
            var sb = b as SphereCollider;
            if (sa != null && sb != null) return (sa.WorldCenter - sb.WorldCenter).magnitude < sa.WorldRadius + sb.WorldRadius;
            if (sa != null || sb != null)
            {
                var s = sa ?? sb;
                var box = sa != null ? b : a;
                Vector3 c = s.WorldCenter, min = box.Min, max = box.Max;
                var closest = new Vector3(Mathf.Clamp(c.x, min.x, max.x), Mathf.Clamp(c.y, min.y, max.y), Mathf.Clamp(c.z, min.z, max.z));
                return (closest - c).magnitude < s.WorldRadius;
            }
            Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
            return amin.x < bmax.x && amax.x > bmin.x && amin.y < bmax.y && amax.y > bmin.y && amin.z < bmax.z && amax.z > bmin.z;
        }

        internal static void Step(float dt)
        {
            var colliders = Colliders();
            foreach (var body in UnityHost.LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g._components).OfType<Rigidbody>().ToList())
            {
                if (body.isKinematic) continue;
                if (body.useGravity) body.velocity += gravity * dt;
                body.transform.position += body.velocity * dt;
                var root = body.transform.root;
                foreach (var own in colliders.Where(c => !c.isTrigger && c.transform.root == root))
                    foreach (var other in colliders.Where(c => !c.isTrigger && c.transform.root != root))
                    {
                        float depth = other.Max.y - own.Min.y;
                        if (depth > 0 && own.WorldCenter.y >= other.Max.y && Overlap(own, other))
                        {
                            body.transform.position += Vector3.up * depth;
                            if (body.velocity.y < 0) body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
                        }
                    }
            }
            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!a.isTrigger && !b.isTrigger || a.transform.root == b.transform.root || !Overlap(a, b)) continue;
                    touching.Add((a, b));
                    if (_touching.Contains((a, b))) continue;
                    UnityHost.SendTrigger(a, b);
                    UnityHost.SendTrigger(b, a);
                }
            _touching = touching;
        }
    }
}
