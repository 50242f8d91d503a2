// Stand-in of the Unity engine's physics: every enabled collider is a sphere at its object's
// position with a radius of half its largest scale; rigidbodies move by their velocity. Contacts
// are not simulated: the host sends them with SendMessage.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Behaviour { }

    public class MeshCollider : Collider { }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;

        // The push falls off to nothing at the radius; upwardsModifier lifts the centre below the body.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            Vector3 d = transform.position - (explosionPosition - Vector3.up * upwardsModifier);
            float distance = d.magnitude;
            if (distance > explosionRadius) return;
            velocity += d.normalized * explosionForce * (1 - distance / explosionRadius) * Time.deltaTime;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    /// <summary>What OnCollisionEnter/Stay/Exit receive; the host makes it from the other collider.</summary>
    public class Collision
    {
        public Collision(Collider other) { collider = other; }
        internal Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        static Collider[] Colliders(int layerMask) =>
            Engine.Active<Collider>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0).ToArray();

        // The nearest sphere along the ray; a sphere that holds the origin is skipped.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            foreach (Collider c in Colliders(layerMask))
            {
                Vector3 oc = origin - c.transform.position;
                float r = c.transform.radius;
                float b = Vector3.Dot(oc, d), q = Vector3.Dot(oc, oc) - r * r;
                if (q <= 0 || b * b - q < 0) continue;
                float t = -b - MathF.Sqrt(b * b - q);
                if (t < 0 || t > best) continue;
                best = t;
                hitInfo = new RaycastHit { collider = c };
            }
            return hitInfo.collider != null;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask) =>
            Raycast(start, end - start, out hitInfo, Vector3.Distance(start, end), layerMask);
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask) => Linecast(start, end, out _, layerMask);

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Colliders(~0).Where(c => Vector3.Distance(c.transform.position, position) <= radius + c.transform.radius).ToArray();
    }
}
