// A plain stand-in for the Unity engine, not the engine: 2D bodies, box colliders, layers and the
// two queries that the game's scripts make. Bodies move by their velocity; nothing collides.
using System;
using System.Linq;

namespace UnityEngine
{
    public struct LayerMask
    {
        int mask;

        public static implicit operator int(LayerMask m) => m.mask;
        public static implicit operator LayerMask(int mask) => new LayerMask { mask = mask };
    }

    public class Rigidbody2D : Component
    {
        public Vector2 linearVelocity;
    }

    public abstract class Collider2D : Component
    {
        /// <summary>Distance along the ray where it enters this collider, or null.</summary>
        internal abstract float? Cast(Vector2 origin, Vector2 direction, float distance);
        internal abstract bool Overlaps(Vector2 point, float radius);
    }

    /// <summary>Axis-aligned, centred on its transform.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        Vector2 min => new Vector2(transform.position.x - size.x / 2, transform.position.y - size.y / 2);
        Vector2 max => new Vector2(transform.position.x + size.x / 2, transform.position.y + size.y / 2);

        internal override float? Cast(Vector2 origin, Vector2 direction, float distance)
        {
            float enter = 0, exit = distance;
            foreach (var (o, d, lo, hi) in new[] { (origin.x, direction.x, min.x, max.x), (origin.y, direction.y, min.y, max.y) })
            {
                if (Math.Abs(d) < 1e-6f)
                {
                    if (o < lo || o > hi) return null;
                    continue;
                }
                float t1 = (lo - o) / d, t2 = (hi - o) / d;
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            return enter <= exit ? enter : null;
        }

        internal override bool Overlaps(Vector2 point, float radius)
        {
            var closest = new Vector2(Math.Clamp(point.x, min.x, max.x), Math.Clamp(point.y, min.y, max.y));
            return new Vector2(closest.x - point.x, closest.y - point.y).sqrMagnitude <= radius * radius;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider;
    }

    public static class Physics2D
    {
        static Collider2D[] On(int layerMask) =>
            Engine.Active().Where(o => (layerMask & (1 << o.layer)) != 0).SelectMany(o => o.components).OfType<Collider2D>().ToArray();

        /// <summary>The nearest collider on a layer in the mask that the segment meets.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) =>
            new RaycastHit2D
            {
                collider = On(layerMask).Select(c => (c, at: c.Cast(origin, direction.normalized, distance)))
                    .Where(h => h.at != null).OrderBy(h => h.at).Select(h => h.c).FirstOrDefault()
            };

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            On(layerMask).Where(c => c.Overlaps(point, radius)).ToArray();
    }
}
