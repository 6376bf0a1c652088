// Stand-in for Unity's physics: bodies and colliders keep their values; nothing is simulated.
// Casts are tested for real against the active sphere and box colliders. Contacts are sent by the host.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration = 5,
        Impulse = 1,
        VelocityChange = 2
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        private Vector3 _velocity;
        private Vector3 _angularVelocity;
        private bool _sleeping;

        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public float maxAngularVelocity = 7f;
        public float maxDepenetrationVelocity = 1e32f;
        public RigidbodyConstraints constraints;

        private bool _isKinematic;

        /// <summary>A body made kinematic loses its velocity.</summary>
        public bool isKinematic
        {
            get => _isKinematic;
            set
            {
                _isKinematic = value;
                if (value)
                {
                    _velocity = Vector3.zero;
                    _angularVelocity = Vector3.zero;
                }
            }
        }

        /// <summary>A kinematic or sleeping body reports zero velocity.</summary>
        public Vector3 velocity
        {
            get => isKinematic || _sleeping ? Vector3.zero : _velocity;
            set
            {
                _velocity = value;
                _sleeping = false;
            }
        }

        public Vector3 angularVelocity
        {
            get => isKinematic || _sleeping ? Vector3.zero : _angularVelocity;
            set
            {
                _angularVelocity = value;
                _sleeping = false;
            }
        }

        public void Sleep()
        {
            _sleeping = true;
            _velocity = Vector3.zero;
            _angularVelocity = Vector3.zero;
        }

        public void WakeUp() => _sleeping = false;

        /// <summary>
        /// The change lands on the velocity at once, with constraints and drag ignored; in Unity
        /// AddForce only queues the force, and the velocity changes at the next physics step with
        /// the frozen axes held.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic)
            {
                return;
            }
            Vector3 change;
            switch (mode)
            {
                case ForceMode.Impulse:
                    change = force / mass;
                    break;
                case ForceMode.VelocityChange:
                    change = force;
                    break;
                case ForceMode.Acceleration:
                    change = force * Time.fixedDeltaTime;
                    break;
                default:
                    change = force / mass * Time.fixedDeltaTime;
                    break;
            }
            velocity = _velocity + change;
        }

        /// <summary>The push changes the velocity; an off-centre point also sets the body spinning.</summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
        {
            AddForce(force, mode);
            if (!isKinematic)
            {
                // The spin is the torque divided by mass and is added at once, whatever the mode;
                // Unity divides by the body's inertia tensor, scales by the force mode as for the
                // push, and applies it at the next physics step.
                Vector3 torque = Vector3.Cross(position - transform.position, force);
                angularVelocity = _angularVelocity + torque / mass;
            }
        }
    }

    public class PhysicMaterial : Object
    {
    }

    public class Collider : Component
    {
        private bool _enabled = true;

        public bool isTrigger;
        public PhysicMaterial sharedMaterial;

        public bool enabled
        {
            get => _enabled;
            set => _enabled = value;
        }

        public PhysicMaterial material
        {
            // This gives back the shared material itself; Unity's Collider.material gives the
            // collider its own copy of a shared material on the first read.
            get => sharedMaterial;
            set => sharedMaterial = value;
        }

        internal virtual bool Cast(Ray ray, float radius, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            return false;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;

        internal override bool Cast(Ray ray, float castRadius, out float distance, out Vector3 normal)
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))) + castRadius;
            Vector3 c = transform.TransformPoint(center);
            Vector3 oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction);
            float q = oc.sqrMagnitude - r * r;
            distance = 0f;
            normal = Vector3.zero;
            // A collider the sphere already overlaps at its start is not hit, as in the engine.
            if (q <= 0f || b > 0f)
            {
                return false;
            }
            float disc = b * b - q;
            if (disc < 0f)
            {
                return false;
            }
            distance = Math.Max(0f, -b - (float)Math.Sqrt(disc));
            normal = (ray.GetPoint(distance) - c).normalized;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;

        /// <summary>The ray against the box grown by the cast's radius, in the box's own space.</summary>
        internal override bool Cast(Ray ray, float castRadius, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Quaternion inv = Quaternion.Inverse(transform.rotation);
            Vector3 scale = transform.lossyScale;
            Vector3 half = new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), Math.Abs(size.z * scale.z)) * 0.5f
                + Vector3.one * castRadius;
            Vector3 o = inv * (ray.origin - transform.TransformPoint(center));
            Vector3 d = inv * ray.direction;
            float tMin = 0f;
            float tMax = float.MaxValue;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < -half[i] || o[i] > half[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (-half[i] - o[i]) / d[i];
                float t2 = (half[i] - o[i]) / d[i];
                if (t1 > t2)
                {
                    (t1, t2) = (t2, t1);
                }
                if (t1 > tMin)
                {
                    tMin = t1;
                    axis = i;
                }
                tMax = Math.Min(tMax, t2);
                if (tMin > tMax)
                {
                    return false;
                }
            }
            if (axis < 0)
            {
                // The cast starts inside the box.
                return false;
            }
            distance = tMin;
            Vector3 n = Vector3.zero;
            n[axis] = -Math.Sign(d[axis]);
            normal = transform.rotation * n;
            return true;
        }
    }

    /// <summary>What the host hands to OnCollisionEnter, as the physics engine would.</summary>
    public class Collision
    {
        /// <summary>
        /// Only the other collider is kept; Unity's Collision also carries the contact points,
        /// relative velocity, impulse and rigidbody.
        /// </summary>
        public Collision(Collider collider) => this.collider = collider;

        public Collider collider { get; }
        public GameObject gameObject => collider?.gameObject;
        public Transform transform => collider?.transform;
    }

    public struct RaycastHit
    {
        /// <summary>
        /// Unity's RaycastHit also reports the hit rigidbody and, on mesh colliders, the triangle
        /// and texture coordinates; this stub keeps only these four values.
        /// </summary>
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;

        /// <summary>The nearest active sphere or box collider on the mask that the swept sphere meets.</summary>
        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default;
            bool found = false;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                if (c.Cast(ray, radius, out float distance, out Vector3 normal) && distance <= maxDistance && (!found || distance < hitInfo.distance))
                {
                    found = true;
                    hitInfo = new RaycastHit
                    {
                        collider = c,
                        distance = distance,
                        normal = normal,
                        point = ray.GetPoint(distance) - normal * radius
                    };
                }
            }
            return found;
        }
    }
}
