// Stand-in for Unity's 3D physics (Unity engine): Rigidbody, colliders, joints, ConstantForce,
// Collision, ContactPoint and Physics. Plain state: each fixed step moves awake non-kinematic bodies
// by their velocities (with drag, ConstantForce and constraints). Gravity is NOT applied and no
// contacts are detected or solved (bodies would fall forever); joints hold settings only. The host
// delivers collisions and triggers (Host.Collide, Host.Trigger) and joint forces (Host.SetJointForce).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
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

    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1,
        VelocityChange = 2
    }

    public class Rigidbody : Component
    {
        Vector3 v, w;
        bool sleeping, wokenThisStep;

        public bool isKinematic { get; set; }
        public float mass { get; set; } = 1;
        public float drag { get; set; }
        public float angularDrag { get; set; } = 0.05f;
        public float maxAngularVelocity { get; set; } = 7;
        public bool useGravity { get; set; } = true;
        public RigidbodyConstraints constraints { get; set; }

        public Vector3 velocity
        {
            get { return v; }
            set { v = value; WakeUp(); }
        }

        /// <summary>Radians per second around each axis.</summary>
        public Vector3 angularVelocity
        {
            get { return w; }
            set { w = value; WakeUp(); }
        }

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public bool IsSleeping()
        {
            return sleeping;
        }

        public void WakeUp()
        {
            sleeping = false;
            wokenThisStep = true;
        }

        public void Sleep()
        {
            v = w = Vector3.zero;
            sleeping = true;
            wokenThisStep = false;
        }

        static Vector3 Change(Vector3 f, ForceMode mode, float mass)
        {
            switch (mode)
            {
                case ForceMode.Impulse: return f / mass;
                case ForceMode.VelocityChange: return f;
                case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
                default: return f / mass * Time.fixedDeltaTime;
            }
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic) velocity += Change(force, mode, mass);
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            AddForce(transform.rotation * force, mode);
        }

        /// <summary>Changes angularVelocity as if the inertia were the mass on every axis.</summary>
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            if (!isKinematic) angularVelocity += Change(torque, mode, mass);
        }

        static Vector3 Free(Vector3 d, RigidbodyConstraints c, RigidbodyConstraints fx, RigidbodyConstraints fy, RigidbodyConstraints fz)
        {
            return new Vector3((c & fx) != 0 ? 0 : d.x, (c & fy) != 0 ? 0 : d.y, (c & fz) != 0 ? 0 : d.z);
        }

        internal void Step(float dt)
        {
            if (isKinematic) return;
            ConstantForce cf = GetComponent<ConstantForce>();
            if (cf != null && cf.enabled)
            {
                Vector3 f = cf.force + transform.rotation * cf.relativeForce;
                if (f != Vector3.zero) AddForce(f);
                if (cf.torque != Vector3.zero) AddTorque(cf.torque);
            }
            if (!wokenThisStep && v.magnitude < 0.005f && w.magnitude < 0.005f) sleeping = true;
            wokenThisStep = false;
            if (sleeping) return;
            v = Free(v * Math.Max(0, 1 - drag * dt), constraints, RigidbodyConstraints.FreezePositionX, RigidbodyConstraints.FreezePositionY, RigidbodyConstraints.FreezePositionZ);
            w = Free(w * Math.Max(0, 1 - angularDrag * dt), constraints, RigidbodyConstraints.FreezeRotationX, RigidbodyConstraints.FreezeRotationY, RigidbodyConstraints.FreezeRotationZ);
            if (w.magnitude > maxAngularVelocity) w = w.normalized * maxAngularVelocity;
            transform.position += v * dt;
            if (w.magnitude > 0) transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w.normalized) * transform.rotation;
        }
    }

    public class ConstantForce : Behaviour
    {
        public Vector3 force { get; set; }
        public Vector3 relativeForce { get; set; }
        public Vector3 torque { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        /// <summary>The Rigidbody on this object or the nearest parent with one.</summary>
        public Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }

        /// <summary>World box around the shape, from the transform's position and world scale.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 size = Vector3.Scale(new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)), LocalSize());
                return new Bounds(transform.TransformPoint(LocalCenter()), size);
            }
        }

        internal virtual Vector3 LocalSize()
        {
            return Vector3.one;
        }

        internal virtual Vector3 LocalCenter()
        {
            return Vector3.zero;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override Vector3 LocalSize()
        {
            return size;
        }

        internal override Vector3 LocalCenter()
        {
            return center;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override Vector3 LocalSize()
        {
            return Vector3.one * radius * 2;
        }

        internal override Vector3 LocalCenter()
        {
            return center;
        }
    }

    /// <summary>Upright (Y) capsule.</summary>
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2;

        internal override Vector3 LocalSize()
        {
            return new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2);
        }

        internal override Vector3 LocalCenter()
        {
            return center;
        }
    }

    public class MeshCollider : Collider
    {
        public bool convex { get; set; }
        public Mesh sharedMesh { get; set; }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Collider thisCollider { get; internal set; }
        public Collider otherCollider { get; internal set; }
    }

    /// <summary>What a body's OnCollision* callback gets: the other side of the contact.</summary>
    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get; internal set; }
        public Vector3 relativeVelocity { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }

        public Transform transform
        {
            get { return rigidbody != null ? rigidbody.transform : collider.transform; }
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
    }

    public struct JointSpring
    {
        public float spring;
        public float damper;
        public float targetPosition;
    }

    public struct JointMotor
    {
        public float targetVelocity;
        public float force;
        public bool freeSpin;
    }

    public struct JointLimits
    {
        public float min;
        public float max;
    }

    public struct SoftJointLimit
    {
        public float limit;
    }

    public struct JointDrive
    {
        public float positionSpring;
        public float positionDamper;
        public float maximumForce;
    }

    public enum ConfigurableJointMotion
    {
        Locked,
        Limited,
        Free
    }

    /// <summary>A joint's settings; currentForce/currentTorque are what the host sets (Host.SetJointForce).</summary>
    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
        public Vector3 axis { get; set; } = Vector3.right;
        public Vector3 anchor { get; set; }
        public Vector3 connectedAnchor { get; set; }
        public bool autoConfigureConnectedAnchor { get; set; } = true;
        public bool enablePreprocessing { get; set; } = true;
        public float breakForce { get; set; } = float.PositiveInfinity;
        public Vector3 currentForce { get; internal set; }
        public Vector3 currentTorque { get; internal set; }
    }

    public class HingeJoint : Joint
    {
        public JointSpring spring { get; set; }
        public JointMotor motor { get; set; }
        public JointLimits limits { get; set; }
        public bool useSpring { get; set; }
        public bool useMotor { get; set; }
        public bool useLimits { get; set; }
    }

    public class FixedJoint : Joint
    {
    }

    public class ConfigurableJoint : Joint
    {
        public Vector3 targetPosition { get; set; }
        public Vector3 targetVelocity { get; set; }
        public ConfigurableJointMotion xMotion { get; set; } = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion yMotion { get; set; } = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion zMotion { get; set; } = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion angularXMotion { get; set; } = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion angularYMotion { get; set; } = ConfigurableJointMotion.Free;
        public ConfigurableJointMotion angularZMotion { get; set; } = ConfigurableJointMotion.Free;
        public SoftJointLimit linearLimit { get; set; }
        public JointDrive yDrive { get; set; }
    }

    public static class Physics
    {
        static List<KeyValuePair<Collider, Collider>> ignored = new List<KeyValuePair<Collider, Collider>>();

        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        static Physics()
        {
            Host.AddReset(() =>
            {
                ignored.Clear();
                gravity = new Vector3(0, -9.81f, 0);
            });
        }

        static int Find(Collider a, Collider b)
        {
            return ignored.FindIndex(p => (ReferenceEquals(p.Key, a) && ReferenceEquals(p.Value, b)) || (ReferenceEquals(p.Key, b) && ReferenceEquals(p.Value, a)));
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
        {
            if (!collider1 || !collider2) throw new NullReferenceException("IgnoreCollision needs two colliders");
            int i = Find(collider1, collider2);
            if (ignore && i < 0) ignored.Add(new KeyValuePair<Collider, Collider>(collider1, collider2));
            if (!ignore && i >= 0) ignored.RemoveAt(i);
        }

        public static bool GetIgnoreCollision(Collider collider1, Collider collider2)
        {
            return Find(collider1, collider2) >= 0;
        }

        /// <summary>One fixed step: moves the awake, non-kinematic bodies of active objects.</summary>
        internal static void Simulate(float dt)
        {
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>()) rb.Step(dt);
        }
    }
}
