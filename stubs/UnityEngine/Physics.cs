// Stand-in for the Unity engine's physics, kept plain: every BoxCollider is an axis-aligned box
// (its rotation is ignored), raycasts hit the nearest one, and touching pairs get the contact
// messages. There is no gravity and no force.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal void Bounds (out Vector3 min, out Vector3 max)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 middle = transform.position + Vector3.Scale(center, scale);
            Vector3 half = Vector3.Scale(size, scale) / 2;
            min = middle - half;
            max = middle + half;
        }
    }

    public struct ContactPoint
    {
        public Vector3 normal;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int (LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask (int value) { return new LayerMask { value = value }; }

        // -1 for a name that the layer table doesn't hold.
        public static int NameToLayer (string layerName) { return Array.IndexOf(Host.layers, layerName); }
    }

    public static class Physics
    {
        internal static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        static List<BoxCollider> Colliders ()
        {
            return Host.objects.SelectMany(o => o.components).OfType<BoxCollider>().ToList();
        }

        public static bool Raycast (Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            foreach (BoxCollider collider in Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                Vector3 min, max;
                collider.Bounds(out min, out max);
                float enter = float.MinValue, exit = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    float t1 = (min[i] - ray.origin[i]) / ray.direction[i], t2 = (max[i] - ray.origin[i]) / ray.direction[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter >= 0 && enter <= exit && enter < distance)
                {
                    distance = enter;
                    hitInfo.collider = collider;
                }
            }
            return hitInfo.collider != null;
        }

        // Compares the pairs that overlap or touch (within 0.01) with the last frame's.
        internal static void Contacts ()
        {
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            List<BoxCollider> colliders = Colliders();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider a = colliders[i], b = colliders[j];
                    Vector3 minA, maxA, minB, maxB;
                    a.Bounds(out minA, out maxA);
                    b.Bounds(out minB, out maxB);
                    int axis = 0;
                    float least = float.MaxValue;
                    for (int k = 0; k < 3; k++)
                    {
                        float overlap = Math.Min(maxA[k], maxB[k]) - Math.Max(minA[k], minB[k]);
                        if (overlap < least)
                        {
                            least = overlap;
                            axis = k;
                        }
                    }
                    if (a.gameObject == b.gameObject || least < -0.01f)
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                    {
                        continue;
                    }
                    // Along the axis of least overlap, from b to a.
                    Vector3 normal = Vector3.zero;
                    normal[axis] = minA[axis] + maxA[axis] >= minB[axis] + maxB[axis] ? 1 : -1;
                    Notify(a, b, normal, "Enter");
                }
            }
            foreach ((BoxCollider a, BoxCollider b) in touching.Where(pair => !now.Contains(pair)))
            {
                Notify(a, b, Vector3.zero, "Exit");
            }
            touching = now;
        }

        /// <summary>
        /// This stub sends only Enter and Exit messages and needs no Rigidbody. Unity also sends
        /// Stay messages on every frame a pair keeps touching, and it gives collision and trigger
        /// messages only when at least one of the pair has a Rigidbody.
        /// </summary>
        static void Notify (BoxCollider a, BoxCollider b, Vector3 normal, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Host.Send(a.gameObject, "OnTrigger" + phase, b);
                Host.Send(b.gameObject, "OnTrigger" + phase, a);
            }
            else
            {
                Host.Send(a.gameObject, "OnCollision" + phase, new Collision { collider = b, contacts = new[] { new ContactPoint { normal = normal } } });
                Host.Send(b.gameObject, "OnCollision" + phase, new Collision { collider = a, contacts = new[] { new ContactPoint { normal = -normal } } });
            }
        }
    }
}
