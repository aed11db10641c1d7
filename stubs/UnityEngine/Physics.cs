// Stand-in for the Unity engine: colliders, rigidbodies, the character controller and raycasts.
// There is no physics: colliders keep their settings, raycasts hit nothing, and a character
// controller moves its transform by the whole motion asked, in a straight line, down to the
// ground plane y = 0. Only trigger contacts are reported (Triggers).

namespace UnityEngine
{
    [System.Flags]
    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4,
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
    }

    public class CharacterController : Collider
    {
        public float height { get; set; } = 2f;
        public float radius { get; set; } = 0.5f;
        public float stepOffset { get; set; } = 0.3f;

        // Scenes have no content here, so their ground is the plane y = 0: a controller standing
        // on or above it stops there when it moves down (the game presses its units down every
        // move to keep them on the ground).
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 from = transform.position;
            Vector3 to = from + motion;
            if (motion.y < 0f && from.y >= 0f && to.y < 0f)
            {
                to.y = 0f;
                transform.position = to;
                return CollisionFlags.Below;
            }
            transform.position = to;
            return CollisionFlags.None;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 position
        {
            get { return transform.position; }
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            return false;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            return new RaycastHit[0];
        }

        // Kept for trigger contacts (Triggers).
        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
            if (collider1 == null || collider2 == null) return;
            if (ignore) Triggers.sIgnored.Add(Triggers.Pair(collider1, collider2));
            else Triggers.sIgnored.Remove(Triggers.Pair(collider1, collider2));
        }
    }
}
