// Stand-in for the Unity engine: trigger contacts. Not part of the engine's API. After each fixed
// step, a trigger collider that overlaps a collider moved by a character controller or carrying a
// rigidbody (or the reverse) sends OnTriggerEnter(other) to both objects the first step they
// overlap and OnTriggerExit(other) the first step they no longer do. A collider disabled,
// deactivated or destroyed just leaves the contact, without a call, as in the engine. Shapes:
// spheres, boxes (turned and scaled with their transforms) and the controller's upright capsule;
// no layers, no solid contacts (OnCollision...), nothing stops a move.
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class Triggers
    {
        static readonly HashSet<KeyValuePair<Collider, Collider>> sContacts = new HashSet<KeyValuePair<Collider, Collider>>();
        internal static readonly HashSet<KeyValuePair<Collider, Collider>> sIgnored = new HashSet<KeyValuePair<Collider, Collider>>();

        internal static KeyValuePair<Collider, Collider> Pair(Collider a, Collider b)
        {
            return a.GetInstanceID() < b.GetInstanceID() ? new KeyValuePair<Collider, Collider>(a, b) : new KeyValuePair<Collider, Collider>(b, a);
        }

        internal static void Step()
        {
            List<Collider> all = new List<Collider>();
            foreach (GameObject go in SceneGraph.sObjects.ToArray())
            {
                if (go.mDestroyed || go.mIsAsset || !go.activeInHierarchy) continue;
                foreach (Component c in go.mComponents)
                {
                    Collider col = c as Collider;
                    if (col != null && col.enabled) all.Add(col);
                }
            }

            bool[] moves = all.ConvertAll(Moves).ToArray();
            HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (!moves[i] && !moves[j]) continue;
                    if (a.gameObject == b.gameObject) continue;
                    KeyValuePair<Collider, Collider> pair = Pair(a, b);
                    if (sIgnored.Contains(pair) || !Overlap(a, b)) continue;
                    now.Add(pair);
                }
            }

            List<KeyValuePair<Collider, Collider>> left = new List<KeyValuePair<Collider, Collider>>();
            foreach (KeyValuePair<Collider, Collider> pair in sContacts)
                if (!now.Contains(pair)) left.Add(pair);
            foreach (KeyValuePair<Collider, Collider> pair in left)
            {
                sContacts.Remove(pair);
                if (Live(pair.Key) && Live(pair.Value)) Send(pair, "OnTriggerExit");
            }
            foreach (KeyValuePair<Collider, Collider> pair in now)
            {
                if (sContacts.Add(pair)) Send(pair, "OnTriggerEnter");
            }
        }

        static bool Live(Collider c)
        {
            GameObject go = c.gameObject;
            return !c.mDestroyed && go != null && !go.mDestroyed && go.activeInHierarchy && c.enabled;
        }

        static bool Moves(Collider c)
        {
            if (c is CharacterController) return true;
            for (Transform t = c.transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<Rigidbody>() != null) return true;
            return false;
        }

        static void Send(KeyValuePair<Collider, Collider> pair, string message)
        {
            SceneGraph.SendMessage(pair.Key.gameObject, message, pair.Value);
            if (Live(pair.Key) && Live(pair.Value)) SceneGraph.SendMessage(pair.Value.gameObject, message, pair.Key);
        }

        // Convex shapes meet when alternate projections onto each other close the gap.
        static bool Overlap(Collider a, Collider b)
        {
            Vector3 p = Centre(a);
            for (int i = 0; i < 12; i++)
            {
                Vector3 q = Closest(b, p);
                Vector3 next = Closest(a, q);
                if ((next - q).sqrMagnitude < 1e-6f) return true;
                if ((next - p).sqrMagnitude < 1e-8f) break;
                p = next;
            }
            return (Closest(a, Closest(b, p)) - Closest(b, p)).sqrMagnitude < 1e-6f;
        }

        static Vector3 Centre(Collider c)
        {
            SphereCollider s = c as SphereCollider;
            if (s != null) return c.transform.TransformPoint(s.center);
            BoxCollider b = c as BoxCollider;
            if (b != null) return c.transform.TransformPoint(b.center);
            CharacterController cc = c as CharacterController;
            if (cc != null) return c.transform.position + Vector3.up * (cc.height * 0.5f);
            return c.transform.position;
        }

        // The point of the collider nearest to p (p itself when inside).
        static Vector3 Closest(Collider c, Vector3 p)
        {
            Transform t = c.transform;
            Vector3 scale = t.lossyScale;
            float maxScale = Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
            SphereCollider s = c as SphereCollider;
            if (s != null) return Ball(t.TransformPoint(s.center), s.radius * maxScale, p);
            BoxCollider b = c as BoxCollider;
            if (b != null)
            {
                Vector3 local = t.InverseTransformPoint(p) - b.center;
                Vector3 half = b.size * 0.5f;
                local = new Vector3(Mathf.Clamp(local.x, -half.x, half.x), Mathf.Clamp(local.y, -half.y, half.y), Mathf.Clamp(local.z, -half.z, half.z));
                return t.TransformPoint(local + b.center);
            }
            CharacterController cc = c as CharacterController;
            if (cc != null)
            {
                float radius = cc.radius * maxScale;
                float height = Mathf.Max(cc.height * Mathf.Abs(scale.y), 2f * radius);
                // The capsule stands with its base at the transform's position and ignores the
                // controller's center property, whereas Unity centres the capsule on the
                // transform's position plus center.
                Vector3 bottom = t.position + Vector3.up * radius;
                float along = Mathf.Clamp(p.y - bottom.y, 0f, height - 2f * radius);
                return Ball(bottom + Vector3.up * along, radius, p);
            }
            // Any other collider type, such as a capsule or mesh collider, is treated in this stub
            // as the single point at its transform's position, whereas Unity tests the collider's
            // actual shape.
            return t.position;
        }

        static Vector3 Ball(Vector3 centre, float radius, Vector3 p)
        {
            Vector3 d = p - centre;
            float m = d.magnitude;
            return m <= radius ? p : centre + d * (radius / m);
        }
    }
}
