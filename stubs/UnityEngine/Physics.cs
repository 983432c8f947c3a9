// Stand-in for the Unity engine (not the real engine): a plain physics. Rigidbody keeps velocity,
// mass and the forces added in a frame; the engine's physics step (after FixedUpdate) turns the
// forces into velocity (v += F / m * dt) and moves every active non-kinematic body
// (position += v * dt). No gravity; the only contact: a body whose move would cross a MeshCollider
// triangle of another object stops on it (0.001 above) and keeps only the velocity along it, so a
// car pressed down rests on the road. Physics.Raycast tests the world-space triangles
// of the MeshFilter mesh of each active object that has an enabled MeshCollider and whose layer is
// in the mask; triangles are hit from either side. LayerMask knows "Default" (0) and
// "FinishCarLayer" (8).
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        Vector3 force;

        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public float mass { get; set; } = 1f;

        // The force is given in the body's local space and applied at the next physics step.
        public void AddRelativeForce(Vector3 relativeForce) => force = force + transform.TransformDirection(relativeForce);

        internal void Step(float dt)
        {
            if (!isKinematic)
            {
                velocity = velocity + force / mass * dt;
                Vector3 move = velocity * dt;
                if (Physics.Cast(transform.position, move, out RaycastHit hit, move.magnitude, ~0, transform, out Vector3 normal))
                {
                    transform.position = hit.point + normal * 0.001f;
                    velocity = velocity - normal * Vector3.Dot(velocity, normal);
                }
                else
                    transform.position = transform.position + move;
            }
            force = Vector3.zero;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MeshCollider : Collider { }

    public class Mesh : Object
    {
        Vector3[] vertexArray = new Vector3[0];
        int[] triangleArray = new int[0];

        // Copies in and out, as in Unity.
        public Vector3[] vertices { get => (Vector3[])vertexArray.Clone(); set => vertexArray = (Vector3[])value.Clone(); }
        public int[] triangles { get => (int[])triangleArray.Clone(); set => triangleArray = (int[])value.Clone(); }
        internal Vector3[] VertexData => vertexArray;
        internal int[] TriangleData => triangleArray;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public int triangleIndex { get; internal set; }
        public Transform transform { get; internal set; }
    }

    public struct LayerMask
    {
        public int value { get; set; }

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
        public static implicit operator int(LayerMask mask) => mask.value;
        public static int NameToLayer(string layerName) => layerName == "Default" ? 0 : layerName == "FinishCarLayer" ? 8 : -1;
    }

    public static class Physics
    {
        // The nearest hit within maxDistance.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
            Cast(origin, direction, out hitInfo, maxDistance, layerMask, null, out _);

        // Raycast that skips the objects under ignore and gives the hit triangle's normal, turned
        // toward the ray's origin.
        internal static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, Transform ignore, out Vector3 normal)
        {
            hitInfo = new RaycastHit();
            normal = Vector3.zero;
            bool found = false;
            Vector3 dir = direction.normalized;
            foreach (GameObject go in Engine.scene)
            {
                if (dir == Vector3.zero || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0
                    || !go.components.Exists(c => c is MeshCollider collider && collider.enabled) || Under(go.transform, ignore))
                    continue;
                MeshFilter filter = go.GetComponent<MeshFilter>();
                if (filter == null || filter.mesh == null)
                    continue;
                Vector3[] world = Array.ConvertAll(filter.mesh.VertexData, v => go.transform.TransformPoint(v));
                int[] tris = filter.mesh.TriangleData;
                for (int i = 0; i + 2 < tris.Length; i += 3)
                {
                    if (!Intersect(origin, dir, world[tris[i]], world[tris[i + 1]], world[tris[i + 2]], out float d)
                        || d > maxDistance || (found && d >= hitInfo.distance))
                        continue;
                    found = true;
                    hitInfo = new RaycastHit { point = origin + dir * d, distance = d, triangleIndex = i / 3, transform = go.transform };
                    normal = Vector3.Cross(world[tris[i + 1]] - world[tris[i]], world[tris[i + 2]] - world[tris[i]]).normalized;
                    if (Vector3.Dot(normal, dir) > 0f)
                        normal = -normal;
                }
            }
            return found;
        }

        static bool Under(Transform t, Transform root)
        {
            for (; root != null && t != null; t = t.parent)
                if (ReferenceEquals(t, root))
                    return true;
            return false;
        }

        // Ray-triangle intersection (Moller-Trumbore); distance along the unit direction.
        static bool Intersect(Vector3 origin, Vector3 dir, Vector3 a, Vector3 b, Vector3 c, out float distance)
        {
            distance = 0f;
            Vector3 e1 = b - a, e2 = c - a, p = Vector3.Cross(dir, e2), s = origin - a, q = Vector3.Cross(s, e1);
            float det = Vector3.Dot(e1, p);
            if (Math.Abs(det) < 1e-12f)
                return false;
            float u = Vector3.Dot(s, p) / det, v = Vector3.Dot(dir, q) / det;
            if (u < 0f || v < 0f || u + v > 1f)
                return false;
            distance = Vector3.Dot(e2, q) / det;
            return distance >= 0f;
        }
    }
}
