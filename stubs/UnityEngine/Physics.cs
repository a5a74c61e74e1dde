// Stand-in for Unity's physics: Rigidbody, colliders (box, sphere, flat terrain), Physics.Raycast, joints and
// CharacterController. Plain: bodies integrate gravity, forces and drag; a moving body stops on the first collider it
// would pass through (not one of a body tied to it by a joint); rays hit colliders by layer; trigger colliders send OnTriggerEnter/Stay/Exit; a spring joint
// keeps its body and the connected body within maxDistance of each other; a fixed joint holds its body where it was.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) => origin + direction * distance;
    }

    public struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider != null ? collider.transform : null;
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1f, drag, angularDrag = 0.05f;
        public bool isKinematic, useGravity = true, freezeRotation, detectCollisions = true;
        internal Vector3 force, acceleration;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

        public void AddForce(Vector3 f) => AddForce(f, ForceMode.Force);
        public void AddForce(Vector3 f, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: force += f; break;
                case ForceMode.Acceleration: acceleration += f; break;
                case ForceMode.Impulse: velocity += f / mass; break;
                case ForceMode.VelocityChange: velocity += f; break;
            }
        }
        /// <summary>Applied at the body's centre: the stand-in has no rotational dynamics.</summary>
        public void AddForceAtPosition(Vector3 f, Vector3 position, ForceMode mode = ForceMode.Force) => AddForce(f, mode);
        public void MovePosition(Vector3 p) => transform.position = p;
        public void MoveRotation(Quaternion r) => transform.rotation = r;
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Rigidbody attachedRigidbody
        {
            get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.gameObject.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
        }
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
        /// <summary>The distance along the ray to this collider, or false.</summary>
        internal virtual bool Cast(Ray ray, float max, out float distance, out Vector3 normal) { distance = 0f; normal = Vector3.up; return false; }
        internal virtual Vector3 Extent => Vector3.zero;
        internal Vector3 Min => Centre - Extent;
        internal Vector3 Max => Centre + Extent;
        internal virtual Vector3 Centre => transform.position;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); } }
        internal override Vector3 Centre => transform.TransformPoint(center);
        internal override Vector3 Extent => Vector3.one * WorldRadius;
        internal override bool Cast(Ray ray, float max, out float distance, out Vector3 normal)
        {
            Vector3 oc = ray.origin - Centre;
            float r = WorldRadius, b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r;
            distance = 0f; normal = Vector3.up;
            if (c > 0f && b > 0f) return false;
            float disc = b * b - c;
            if (disc < 0f) return false;
            distance = Math.Max(0f, -b - (float)Math.Sqrt(disc));
            normal = (ray.GetPoint(distance) - Centre).normalized;
            return distance <= max;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override Vector3 Centre => transform.TransformPoint(center);
        internal override Vector3 Extent
        {
            get
            {
                Vector3 h = Vector3.Scale(size, transform.lossyScale) * 0.5f, e = Vector3.zero;
                foreach (Vector3 axis in new[] { Vector3.right * h.x, Vector3.up * h.y, Vector3.forward * h.z })
                {
                    Vector3 w = transform.rotation * axis;
                    e += new Vector3(Math.Abs(w.x), Math.Abs(w.y), Math.Abs(w.z));
                }
                return e;
            }
        }
        internal override bool Cast(Ray ray, float max, out float distance, out Vector3 normal)
        {
            // The slab test in the box's own space.
            Quaternion inv = Quaternion.Inverse(transform.rotation);
            Vector3 h = Vector3.Scale(size, transform.lossyScale) * 0.5f;
            Vector3 o = inv * (ray.origin - Centre), d = inv * ray.direction;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            int axis = 1; float sign = 1f;
            distance = 0f; normal = Vector3.up;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f) { if (Math.Abs(o[i]) > h[i]) return false; continue; }
                float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
                float s = -1f;
                if (t1 > t2) { (t1, t2) = (t2, t1); s = 1f; }
                if (t1 > near) { near = t1; axis = i; sign = s; }
                far = Math.Min(far, t2);
                if (near > far) return false;
            }
            if (far < 0f) return false;
            distance = Math.Max(0f, near);
            Vector3 n = Vector3.zero; n[axis] = sign;
            normal = transform.rotation * n;
            return distance <= max;
        }
    }

    /// <summary>A flat terrain: the horizontal plane at its object's height.</summary>
    public class TerrainCollider : Collider
    {
        internal override Vector3 Extent => new Vector3(1e6f, 0f, 1e6f);
        internal override bool Cast(Ray ray, float max, out float distance, out Vector3 normal)
        {
            normal = Vector3.up;
            float h = transform.position.y;
            distance = Math.Abs(ray.direction.y) < 1e-8f ? -1f : (h - ray.origin.y) / ray.direction.y;
            return distance >= 0f && distance <= max;
        }
    }

    public class CharacterController : Collider
    {
        public float height = 2f, radius = 0.5f, slopeLimit = 45f, stepOffset = 0.3f;
        public Vector3 center;
        public Vector3 velocity { get; private set; }
        public bool isGrounded { get; private set; }

        /// <summary>Moves by the motion and stops on what is below; grounded when standing on a collider.</summary>
        public void Move(Vector3 motion)
        {
            Vector3 start = transform.position;
            Vector3 end = start + motion;
            float foot = height / 2f - center.y;
            isGrounded = false;
            if (Physics.Raycast(end + Vector3.up * foot, Vector3.down, out RaycastHit hit, foot * 2f + 0.01f, Physics.DefaultRaycastLayers, this) && hit.point.y >= end.y - foot - 0.01f)
            {
                end.y = hit.point.y + foot;
                isGrounded = true;
            }
            transform.position = end;
            velocity = Time.deltaTime > 0f ? (end - start) / Time.deltaTime : Vector3.zero;
        }
        public bool SimpleMove(Vector3 speed) { Move(speed * Time.deltaTime + Physics.gravity * Time.deltaTime * Time.deltaTime); return isGrounded; }
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
        public Vector3 anchor, connectedAnchor;
        public bool autoConfigureConnectedAnchor = true;
        public float breakForce = float.PositiveInfinity;
        public Vector3 currentForce { get; internal set; }
        internal Vector3 ConnectedPoint => connectedBody != null ? connectedBody.transform.TransformPoint(connectedAnchor) : connectedAnchor;
    }

    public class SpringJoint : Joint
    {
        public float spring = 10f, damper = 0.2f, minDistance, maxDistance;
    }

    public class FixedJoint : Joint
    {
        internal bool placed;
        internal Vector3 offset;
    }

    public class ConfigurableJoint : Joint { }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() { touching.Clear(); gravity = new Vector3(0f, -9.81f, 0f); }

        static IEnumerable<Collider> Colliders() => Object.FindObjectsOfType<Collider>().Where(c => c.Live);

        public static bool Raycast(Vector3 origin, Vector3 direction) => Raycast(origin, direction, out _, float.PositiveInfinity);
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask = DefaultRaycastLayers) => Raycast(origin, direction, out _, maxDistance, layerMask);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(origin, direction, out hitInfo, float.PositiveInfinity);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers)
            => Raycast(origin, direction, out hitInfo, maxDistance, layerMask, null);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        internal static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, Component ignore)
        {
            hitInfo = new RaycastHit();
            Ray ray = new Ray(origin, direction);
            bool found = false;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || (ignore != null && c.transform.root == ignore.transform.root)) continue;
                if (c.Cast(ray, maxDistance, out float d, out Vector3 n) && (!found || d < hitInfo.distance))
                {
                    found = true;
                    hitInfo = new RaycastHit { point = ray.GetPoint(d), normal = n, distance = d, collider = c };
                }
            }
            return found;
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                if (body.isKinematic) { body.force = body.acceleration = Vector3.zero; continue; }
                Vector3 a = body.force / body.mass + body.acceleration + (body.useGravity ? gravity : Vector3.zero);
                body.force = body.acceleration = Vector3.zero;
                body.velocity = (body.velocity + a * dt) * Mathf.Clamp01(1f - body.drag * dt);
                Vector3 move = body.velocity * dt;
                float length = move.magnitude;
                if (length > 0f)
                {
                    Collider own = body.GetComponentInChildren<Collider>();
                    float reach = own != null && !own.isTrigger ? Vector3.Dot(own.Extent, new Vector3(Math.Abs(move.x), Math.Abs(move.y), Math.Abs(move.z)) / length) : 0f;
                    if (own != null && !own.isTrigger && body.detectCollisions && Solid(body.position, move / length, length + reach, body, out RaycastHit hit))
                    {
                        body.position = body.position + move / length * Math.Max(0f, hit.distance - reach);
                        body.velocity = Vector3.zero;
                    }
                    else body.position += move;
                }
            }
            foreach (SpringJoint j in Object.FindObjectsOfType<SpringJoint>()) Hold(j);
            foreach (FixedJoint j in Object.FindObjectsOfType<FixedJoint>()) Fix(j);
            Triggers();
        }

        static bool Solid(Vector3 origin, Vector3 direction, float max, Rigidbody body, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Ray ray = new Ray(origin, direction);
            bool found = false;
            foreach (Collider c in Colliders())
            {
                if (c.isTrigger || c.attachedRigidbody == body || c is CharacterController) continue;
                if (c.Cast(ray, max, out float d, out Vector3 n) && d > 0f && (!found || d < hit.distance) && !Joined(body, c.attachedRigidbody)) { found = true; hit = new RaycastHit { point = ray.GetPoint(d), normal = n, distance = d, collider = c }; }
            }
            return found;
        }

        /// <summary>Bodies tied by a joint do not collide (Unity's enableCollision is false by default).</summary>
        static bool Joined(Rigidbody a, Rigidbody b) => b != null && (a.GetComponents<Joint>().Any(j => j.connectedBody == b) || b.GetComponents<Joint>().Any(j => j.connectedBody == a));

        /// <summary>Pulls the body and the connected body back within maxDistance of each other, like a rope with a
        /// spring: each moves by its share of the excess, weighted by the other's mass; a kinematic body is not moved.</summary>
        static void Hold(SpringJoint j)
        {
            Rigidbody body = j.GetComponent<Rigidbody>(), other = j.connectedBody;
            if (body == null || j.maxDistance <= 0f && j.minDistance <= 0f) { j.currentForce = Vector3.zero; return; }
            Vector3 target = j.ConnectedPoint, from = j.transform.TransformPoint(j.anchor);
            Vector3 offset = from - target;
            float d = offset.magnitude, excess = d - j.maxDistance;
            if (excess <= 0f || d < 1e-6f) { j.currentForce = Vector3.zero; return; }
            Vector3 dir = offset / d;
            j.currentForce = -dir * j.spring * excess;
            float w = body.isKinematic ? 0f : 1f / body.mass, wo = other == null || other.isKinematic ? 0f : 1f / other.mass;
            if (w + wo <= 0f) return;
            float outward = Mathf.Max(0f, Vector3.Dot(body.velocity - (wo > 0f ? other.velocity : Vector3.zero), dir)) / (w + wo);
            if (w > 0f) { body.position -= dir * excess * w / (w + wo); body.velocity -= dir * outward * w; }
            if (wo > 0f) { other.position += dir * excess * wo / (w + wo); other.velocity += dir * outward * wo; }
        }

        static void Fix(FixedJoint j)
        {
            Rigidbody body = j.GetComponent<Rigidbody>();
            if (body == null) return;
            Vector3 anchorPoint = j.connectedBody != null ? j.connectedBody.position : Vector3.zero;
            if (!j.placed) { j.placed = true; j.offset = body.position - anchorPoint; }
            Vector3 pulled = body.position - (anchorPoint + j.offset);
            j.currentForce = pulled * body.mass / (Time.fixedDeltaTime * Time.fixedDeltaTime);
            if (j.currentForce.magnitude > j.breakForce) { Object.Destroy(j); return; }
            body.position = anchorPoint + j.offset;
            body.velocity = j.connectedBody != null ? j.connectedBody.velocity : Vector3.zero;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
            return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
        }

        static void Triggers()
        {
            Collider[] all = Colliders().ToArray();
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider t in all.Where(c => c.isTrigger))
                foreach (Collider o in all)
                    if (o != t && o.transform.root != t.transform.root && (t.attachedRigidbody != null || o.attachedRigidbody != null || o is CharacterController) && Overlap(t, o))
                        now.Add((t, o));
            foreach (var p in now) Send(p, touching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var p in touching.Where(p => !now.Contains(p)).ToArray())
                if (p.Item1.Live && p.Item2.Live) Send(p, "OnTriggerExit");
            touching.Clear();
            touching.UnionWith(now);
        }

        /// <summary>Both objects hear of it; two triggers make two pairs, each telling its own trigger.</summary>
        static void Send((Collider trigger, Collider other) p, string message)
        {
            p.trigger.gameObject.SendMessage(message, p.other, SendMessageOptions.DontRequireReceiver);
            if (!p.other.isTrigger) p.other.gameObject.SendMessage(message, p.trigger, SendMessageOptions.DontRequireReceiver);
        }
    }
}
