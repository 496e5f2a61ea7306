// Stand-in for the engine's physics (UnityEngine.Physics, Ray, RaycastHit, Collider, BoxCollider):
// only ray casts, against the box colliders of active objects, each box in its object's own space.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 _origin, Vector3 _direction) { origin = _origin; direction = _direction.normalized; }

        public Vector3 GetPoint(float _distance) { return origin + direction * _distance; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;

        public Transform transform { get { return collider?.transform; } }
    }

    /// <summary>
    /// Only BoxCollider overrides intersect, so other collider shapes never stop a ray here, unlike
    /// Unity.
    /// </summary>
    public class Collider : Component
    {
        internal static readonly List<Collider> all = new List<Collider>();

        public bool enabled = true;

        public Collider() { all.Add(this); }

        /// <summary>The distance along the ray at which it enters the collider, or null.</summary>
        internal virtual float? intersect(Ray _ray, float _maxDistance) { return null; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override float? intersect(Ray _ray, float _maxDistance)
        {
            Vector3 o = transform.InverseTransformPoint(_ray.origin);
            Vector3 d = transform.InverseTransformPoint(_ray.origin + _ray.direction) - o;
            Vector3 min = center - size * 0.5f, max = center + size * 0.5f;
            // Because tMin starts at 0, a ray that begins inside a box hits it at distance 0,
            // unlike Unity, whose ray casts miss colliders they start inside.
            float tMin = 0, tMax = float.MaxValue;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i])
                        return null;
                    continue;
                }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
                if (tMin > tMax)
                    return null;
            }
            // d is one world unit of the ray in local space, so t is a world distance.
            return tMin <= _maxDistance ? tMin : (float?)null;
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray _ray, out RaycastHit _hit, float _maxDistance, int _layerMask)
        {
            _hit = default(RaycastHit);
            float best = float.MaxValue;
            foreach (Collider collider in all())
            {
                if (!collider.enabled || null == collider.gameObject || !collider.gameObject.activeInHierarchy || (_layerMask & (1 << collider.gameObject.layer)) == 0)
                    continue;
                float? t = collider.intersect(_ray, _maxDistance);
                if (t.HasValue && t.Value < best)
                {
                    best = t.Value;
                    _hit = new RaycastHit { collider = collider, point = _ray.GetPoint(t.Value), distance = t.Value };
                }
            }
            return null != _hit.collider;
        }

        public static bool Raycast(Vector3 _origin, Vector3 _direction, out RaycastHit _hit, float _maxDistance, int _layerMask)
        {
            return Raycast(new Ray(_origin, _direction), out _hit, _maxDistance, _layerMask);
        }

        private static List<Collider> all() { Collider.all.RemoveAll(_c => null != _c.gameObject && _c.gameObject.isDestroyed); return new List<Collider>(Collider.all); }
    }
}
