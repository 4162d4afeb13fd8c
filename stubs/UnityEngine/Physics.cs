// Stand-in for the Unity engine: bodies, box colliders and casts. Boxes are axis-aligned; touching is not overlapping.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// No gravity, drag or collision response here: velocity changes only when code sets it, and
    /// bodies pass through colliders, unlike in Unity.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public Vector3 center;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        const float Slack = 1e-4f;

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (BoxCollider box in Engine.Boxes())
            {
                if (Sweep(origin, Vector3.zero, direction.normalized, box, out float enter, out _) && enter >= 0 && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo.transform = box.transform;
                }
            }
            return hitInfo.transform != null;
        }

        /// <summary>
        /// The orientation argument is ignored; Unity rotates the cast box by it.
        /// </summary>
        public static RaycastHit[] BoxCastAll(Vector3 center, Vector3 halfExtents, Vector3 direction, Quaternion orientation = default, float maxDistance = float.PositiveInfinity)
        {
            return Engine.Boxes().Where(b => Sweep(center, halfExtents, direction.normalized, b, out float enter, out float exit)
                && Math.Min(exit, maxDistance) - Math.Max(enter, 0) > Slack)
                .Select(b => new RaycastHit { transform = b.transform }).ToArray();
        }

        // The stretch [enter, exit] of a box with halfExtents moving from origin along direction in which it overlaps box.
        internal static bool Sweep(Vector3 origin, Vector3 halfExtents, Vector3 direction, BoxCollider box, out float enter, out float exit)
        {
            Vector3 center = box.transform.position + box.center, reach = box.size / 2 + halfExtents;
            enter = float.NegativeInfinity;
            exit = float.PositiveInfinity;
            for (int axis = 0; axis < 3; axis++)
            {
                float low = center[axis] - reach[axis] - origin[axis], high = center[axis] + reach[axis] - origin[axis];
                if (Math.Abs(direction[axis]) < 1e-6f)
                {
                    if (low > -Slack || high < Slack)
                    {
                        return false;
                    }
                    continue;
                }
                float a = low / direction[axis], b = high / direction[axis];
                enter = Math.Max(enter, Math.Min(a, b));
                exit = Math.Min(exit, Math.Max(a, b));
            }
            return exit - enter > Slack;
        }
    }
}
