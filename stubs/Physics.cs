// Stand-in for the Unity engine's physics (UnityEngine): axis-aligned bounds of colliders, rigid
// bodies moved by their velocity axis by axis and stopped (or bounced) by solid colliders, trigger and
// collision messages to both sides, raycasts, overlap spheres and collision ignores. Simple, not
// a physics engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePositionZ = 4,
        FreezeRotationX = 8, FreezeRotationY = 16, FreezeRotationZ = 32,
        FreezePosition = 7, FreezeRotation = 56, FreezeAll = 63
    }

    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public struct Bounds
    {
        public Vector3 min, max;
        public Vector3 center { get { return (min + max) / 2f; } }

        public bool Contains(Vector3 p)
        {
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
        }

        internal bool Overlaps(Bounds o, float margin)
        {
            for (int i = 0; i < 3; i++)
                if (min[i] >= o.max[i] + margin || max[i] <= o.min[i] - margin) return false;
            return true;
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        public PhysicMaterial material;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        protected abstract Vector3 HalfSize { get; }
        protected virtual Quaternion Turn { get { return transform.rotation; } }

        public Bounds bounds
        {
            get
            {
                Vector3 c = transform.TransformPoint(center), h = Vector3.Scale(transform.lossyScale, HalfSize), e = Vector3.zero;
                Quaternion r = Turn;
                for (int i = 0; i < 3; i++)
                {
                    Vector3 axis = Vector3.zero;
                    axis[i] = Mathf.Abs(h[i]);
                    Vector3 w = r * axis;
                    e += new Vector3(Mathf.Abs(w.x), Mathf.Abs(w.y), Mathf.Abs(w.z));
                }
                return new Bounds { min = c - e, max = c + e };
            }
        }
    }

    /// <summary>Only how much of its speed a body keeps, reversed, off what it meets (0 to 1).</summary>
    public class PhysicMaterial : Object
    {
        public float bounciness;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        protected override Vector3 HalfSize { get { return size / 2f; } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        protected override Vector3 HalfSize { get { return Vector3.one * radius; } }
        protected override Quaternion Turn { get { return Quaternion.identity; } }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        protected override Vector3 HalfSize { get { return new Vector3(radius, Mathf.Max(radius, height / 2f), radius); } }
    }

    /// <summary>No meshes here: a unit cube under the transform's scale.</summary>
    public class MeshCollider : Collider
    {
        protected override Vector3 HalfSize { get { return Vector3.one / 2f; } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public RigidbodyConstraints constraints;

        /// <summary>A push away from the position that fades to nothing at the radius.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f)
        {
            Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
            Vector3 d = transform.position - from;
            float falloff = explosionRadius > 0f ? 1f - d.magnitude / explosionRadius : 1f;
            if (falloff > 0f) velocity += d.normalized * explosionForce * falloff / mass * Time.fixedDeltaTime;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public class Collision
    {
        public Collider collider;
        public Vector3 relativeVelocity;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public class Camera : Behaviour
    {
        public static Camera main { get { return Engine.All<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); } }

        /// <summary>
        /// The screen position is ignored: every ray starts at the camera and runs along its
        /// forward axis, unlike Unity, which casts through the given pixel.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position) { return new Ray(transform.position, transform.forward); }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        public const int DefaultRaycastLayers = ~(1 << 2);
        const float Touch = 0.02f, Solid = 1e-4f;
        static readonly bool[,] layerIgnored = new bool[32, 32];
        static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        internal static void Reset()
        {
            Array.Clear(layerIgnored, 0, layerIgnored.Length);
            ignored.Clear();
            contacts.Clear();
            Random.Reset();
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            layerIgnored[layer1, layer2] = layerIgnored[layer2, layer1] = ignore;
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return layerIgnored[layer1, layer2]; }

        public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
        {
            if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); }
            else { ignored.Remove((a, b)); ignored.Remove((b, a)); }
        }

        static bool Ignored(Collider a, Collider b)
        {
            return ignored.Contains((a, b)) || layerIgnored[a.gameObject.layer, b.gameObject.layer];
        }

        static List<Collider> Colliders() { return Engine.All<Collider>().Where(c => c.enabled).ToList(); }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction triggers = QueryTriggerInteraction.UseGlobal)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float best = maxDistance;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & 1 << c.gameObject.layer) == 0 || c.isTrigger && triggers == QueryTriggerInteraction.Ignore) continue;
                // The test is against the collider's axis-aligned bounds box, so a sphere, capsule
                // or turned box is hit where its enclosing box is, unlike Unity, which tests the
                // collider's own shape.
                Bounds b = c.bounds;
                if (b.Contains(origin)) continue;
                float near = 0f, far = maxDistance;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (Mathf.Abs(d[i]) < 1e-8f)
                    {
                        if (origin[i] < b.min[i] || origin[i] > b.max[i]) near = far + 1f;
                        continue;
                    }
                    float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
                    near = Mathf.Max(near, Mathf.Min(t1, t2));
                    far = Mathf.Min(far, Mathf.Max(t1, t2));
                }
                if (near > far || near > best) continue;
                best = near;
                hitInfo = new RaycastHit { collider = c, distance = near, point = origin + d * near };
            }
            return hitInfo.collider != null;
        }

        /// <summary>
        /// This also measures against each collider's bounds box rather than its shape, and it
        /// takes no layer mask, unlike Unity's overload that filters by layer.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders().Where(c =>
            {
                Bounds b = c.bounds;
                Vector3 nearest = new Vector3(Mathf.Clamp(position.x, b.min.x, b.max.x), Mathf.Clamp(position.y, b.min.y, b.max.y), Mathf.Clamp(position.z, b.min.z, b.max.z));
                return (nearest - position).sqrMagnitude <= radius * radius;
            }).ToArray();
        }

        /// <summary>One physics step: bodies move axis by axis, then contacts send their messages.</summary>
        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            List<Collider> all = Colliders();
            var before = new Dictionary<Rigidbody, Vector3>();
            foreach (Rigidbody body in Engine.All<Rigidbody>())
            {
                before[body] = body.velocity;
                if (body.useGravity) body.velocity += gravity * dt;
                body.velocity *= Mathf.Clamp01(1f - body.drag * dt);
                List<Collider> own = all.Where(c => !c.isTrigger && c.attachedRigidbody == body).ToList();
                List<Collider> others = all.Where(c => !c.isTrigger && c.attachedRigidbody != body).ToList();
                PushOut(body, own, others.Where(c => c.attachedRigidbody == null));
                // Only the position bits of the constraints are read, and bodies are never turned
                // by what they hit, unlike Unity, which also rotates bodies from contacts.
                for (int axis = 0; axis < 3; axis++)
                {
                    Vector3 v = body.velocity;
                    if (((int)body.constraints & 1 << axis) != 0) v[axis] = 0f;
                    body.velocity = v;
                    if (v[axis] == 0f) continue;
                    Vector3 step = Vector3.zero;
                    step[axis] = v[axis] * dt;
                    body.transform.position += step;
                    var blocked = own.SelectMany(c => others.Where(o => !Ignored(c, o) && Into(c, o, axis, step[axis])).Select(o => (c, o))).ToList();
                    if (blocked.Count == 0) continue;
                    // Stopped where it meets what it ran into, bouncing back as its own collider's material says.
                    body.transform.position -= step;
                    float gap = blocked.Min(p => step[axis] > 0f ? p.o.bounds.min[axis] - p.c.bounds.max[axis] : p.c.bounds.min[axis] - p.o.bounds.max[axis]);
                    step[axis] = Mathf.Max(0f, gap - 0.001f) * Math.Sign(step[axis]);
                    body.transform.position += step;
                    // Only the moving body's own collider material is used, taken from the first
                    // blocking pair, unlike Unity, which combines both colliders' materials
                    // (averaging bounciness by default) and ignores bounces below a speed
                    // threshold.
                    PhysicMaterial bouncy = blocked[0].c.material;
                    v[axis] = bouncy != null ? -v[axis] * bouncy.bounciness : 0f;
                    body.velocity = v;
                }
            }
            Contacts(all, before);
        }

        static bool Into(Collider mover, Collider other, int axis, float step)
        {
            Bounds a = mover.bounds, b = other.bounds;
            return a.Overlaps(b, -Solid) && (b.center[axis] - a.center[axis]) * step > 0f;
        }

        /// <summary>A body left inside a collider that has no moving body (a lift moved by its script) is pushed out the shortest way.</summary>
        static void PushOut(Rigidbody body, List<Collider> own, IEnumerable<Collider> fixedColliders)
        {
            foreach (Collider o in fixedColliders)
                foreach (Collider c in own)
                {
                    Bounds a = c.bounds, b = o.bounds;
                    if (Ignored(c, o) || !a.Overlaps(b, -Solid)) continue;
                    Vector3 push = Vector3.zero;
                    float best = Mathf.Infinity;
                    for (int i = 0; i < 3; i++)
                    {
                        float up = b.max[i] - a.min[i], down = a.max[i] - b.min[i];
                        if (up < best) { best = up; push = Vector3.zero; push[i] = up; }
                        if (down < best) { best = down; push = Vector3.zero; push[i] = -down; }
                    }
                    body.transform.position += push;
                }
        }

        static void Contacts(List<Collider> all, Dictionary<Rigidbody, Vector3> before)
        {
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra == null && rb == null || ra == rb || Ignored(a, b) || !a.bounds.Overlaps(b.bounds, Touch)) continue;
                    now.Add((a, b));
                    string kind = contacts.Contains((a, b)) ? "Stay" : "Enter";
                    if (a.isTrigger || b.isTrigger)
                    {
                        Send(a, "OnTrigger" + kind, b);
                        Send(b, "OnTrigger" + kind, a);
                        continue;
                    }
                    Vector3 va = ra != null && before.ContainsKey(ra) ? before[ra] : Vector3.zero;
                    Vector3 vb = rb != null && before.ContainsKey(rb) ? before[rb] : Vector3.zero;
                    Send(a, "OnCollision" + kind, new Collision { collider = b, relativeVelocity = vb - va });
                    Send(b, "OnCollision" + kind, new Collision { collider = a, relativeVelocity = va - vb });
                }
            foreach (var pair in contacts)
            {
                Collider a = pair.Item1, b = pair.Item2;
                if (now.Contains(pair) || a.destroyed || b.destroyed) continue;
                bool trigger = a.isTrigger || b.isTrigger;
                Send(a, trigger ? "OnTriggerExit" : "OnCollisionExit", trigger ? (object)b : new Collision { collider = b });
                Send(b, trigger ? "OnTriggerExit" : "OnCollisionExit", trigger ? (object)a : new Collision { collider = a });
            }
            contacts = now;
        }

        /// <summary>To the collider's object and, when it differs, its body's object.</summary>
        static void Send(Collider c, string message, object arg)
        {
            Engine.SendToObject(c.gameObject, message, arg);
            Rigidbody body = c.attachedRigidbody;
            if (body != null && body.gameObject != c.gameObject) Engine.SendToObject(body.gameObject, message, arg);
        }
    }
}
