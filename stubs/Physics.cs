// Engine stand-in: rigidbodies stepped at the fixed step, collider shapes and the ray, capsule
// and sphere queries answered from them. Contacts are not simulated: the host sends
// OnTriggerEnter/Stay/Exit and OnCollisionEnter/Stay with the Collider and Collision it builds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Rigidbody.Step moves each body by its accumulated forces once per fixed step, then clears
    /// them. The Physics queries ask every enabled collider on an active object for a distance and
    /// keep the nearest one above zero that lies within range.
    /// </summary>
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1;
        public bool useGravity = true;
        public bool isKinematic;
        Vector3 force, acceleration, torque;

        public void AddForce(Vector3 f, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: force += f; break;
                case ForceMode.Acceleration: acceleration += f; break;
                case ForceMode.Impulse: velocity += f / mass; break;
                case ForceMode.VelocityChange: velocity += f; break;
            }
        }

        public void AddRelativeForce(Vector3 f) { AddForce(transform.TransformDirection(f), ForceMode.Force); }
        public void AddRelativeForce(Vector3 f, ForceMode mode) { AddForce(transform.TransformDirection(f), mode); }
        public void AddRelativeForce(float x, float y, float z) { AddRelativeForce(new Vector3(x, y, z)); }
        public void AddRelativeForce(float x, float y, float z, ForceMode mode) { AddRelativeForce(new Vector3(x, y, z), mode); }

        public void AddRelativeTorque(Vector3 t) { torque += transform.TransformDirection(t); }
        public void AddRelativeTorque(float x, float y, float z) { AddRelativeTorque(new Vector3(x, y, z)); }

        // One fixed step: forces, gravity and any enabled ConstantForce change the velocity, which
        // moves the body; torque turns it (the mass stands in for the inertia).
        internal void Step(float dt)
        {
            if (!isKinematic)
            {
                Vector3 a = force / mass + acceleration;
                if (useGravity) a += new Vector3(0, -9.81f, 0);
                ConstantForce cf = GetComponent<ConstantForce>();
                if (cf && cf.enabled) a += cf.force / mass;
                velocity += a * dt;
                transform.position = transform.position + velocity * dt;
                // Angular velocity is never damped here, whereas a Unity Rigidbody has an angular
                // drag of 0.05 by default.
                angularVelocity += torque / mass * dt;
                float rate = angularVelocity.magnitude;
                if (rate > 1e-6f) transform.rotation = Quaternion.AngleAxis(rate * dt * 180 / Mathf.PI, angularVelocity) * transform.rotation;
            }
            force = acceleration = torque = Vector3.zero;
        }
    }

    public class ConstantForce : Behaviour
    {
        public Vector3 force;
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        // Distance along the ray to the shape grown by inflate, or -1 for a miss.
        internal abstract float Cast(Ray ray, float inflate);

        // Distance from the point to the shape, zero inside it.
        internal abstract float DistanceTo(Vector3 point);
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override float Cast(Ray ray, float inflate)
        {
            Vector3 oc = ray.origin - transform.TransformPoint(center);
            // The radius is not scaled by the transform, unlike Unity, which scales a sphere
            // collider's radius by the largest axis of its lossy scale.
            float r = radius + inflate;
            float b = Vector3.Dot(oc, ray.direction), c = oc.sqrMagnitude - r * r;
            if (c <= 0) return 0;
            float disc = b * b - c;
            if (disc < 0 || b > 0) return -1;
            return -b - (float)Math.Sqrt(disc);
        }

        internal override float DistanceTo(Vector3 point)
        {
            return Math.Max(0, Vector3.Distance(point, transform.TransformPoint(center)) - radius);
        }
    }

    // A box along its transform's axes.
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override float Cast(Ray ray, float inflate)
        {
            Vector3 o = transform.InverseTransformPoint(ray.origin) - center, d = transform.InverseTransformDirection(ray.direction);
            float near = 0, far = float.MaxValue;
            // For a capsule cast, the box is grown by the radius on each axis, so its corners
            // reach further than a true sphere sweep would in Unity.
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, hs = { size.x / 2 + inflate, size.y / 2 + inflate, size.z / 2 + inflate };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f)
                {
                    if (Math.Abs(os[i]) > hs[i]) return -1;
                    continue;
                }
                float t1 = (-hs[i] - os[i]) / ds[i], t2 = (hs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return -1;
            }
            return near;
        }

        internal override float DistanceTo(Vector3 point)
        {
            Vector3 p = transform.InverseTransformPoint(point) - center;
            Vector3 outside = new Vector3(Math.Max(0, Math.Abs(p.x) - size.x / 2), Math.Max(0, Math.Abs(p.y) - size.y / 2), Math.Max(0, Math.Abs(p.z) - size.z / 2));
            return outside.magnitude;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider ? collider.transform : null; } }
    }

    public struct ContactPoint
    {
        public Collider thisCollider;
        public Collider otherCollider;
        public Vector3 point;
        /// <summary>
        /// The point is the other collider's position, not the actual contact point that Unity
        /// reports.
        /// </summary>
        public ContactPoint(Collider thisCollider, Collider otherCollider) { this.thisCollider = thisCollider; this.otherCollider = otherCollider; point = otherCollider ? otherCollider.transform.position : Vector3.zero; }
    }

    public class Collision
    {
        public ContactPoint[] contacts;
        public Collider collider;
        public Collision(Collider other, params ContactPoint[] contacts) { collider = other; this.contacts = contacts; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        static IEnumerable<Collider> Colliders()
        {
            return EngineHost.ActiveObjects().SelectMany(g => g.GetComponents(typeof(Collider))).Cast<Collider>().Where(c => c.enabled);
        }

        static bool Cast(Ray ray, float inflate, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float best = float.MaxValue;
            foreach (Collider c in Colliders())
            {
                float d = c.Cast(ray, inflate);
                // A cast that starts inside a collider does not hit it.
                if (d <= 0 || d > maxDistance || d >= best) continue;
                best = d;
                hit = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
            }
            return hit.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            return Cast(new Ray(origin, direction), 0, float.MaxValue, out hit);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
        {
            return Cast(new Ray(origin, direction), 0, distance, out hit);
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
        {
            return Cast(ray, 0, distance, out hit);
        }

        // A sphere of the radius swept from each end of the capsule; the nearer hit counts.
        public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, out RaycastHit hit)
        {
            RaycastHit second;
            bool first = Cast(new Ray(point1, direction), radius, float.MaxValue, out hit);
            if (Cast(new Ray(point2, direction), radius, float.MaxValue, out second) && (!first || second.distance < hit.distance))
            {
                hit = second;
                return true;
            }
            return first;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Colliders().Where(c => c.DistanceTo(position) <= radius).ToArray();
        }
    }
}
