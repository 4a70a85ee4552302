// Stand-in for Unity's 3D physics (Unity engine): Rigidbody, colliders, joints, ConstantForce,
// Collision, ContactPoint and Physics. Plain state: each fixed step moves awake non-kinematic bodies
// by their velocities (with drag, ConstantForce and constraints). Gravity is NOT applied and no
// contacts are detected or solved (bodies would fall forever); joints hold settings only. The host
// delivers collisions and triggers (Host.Collide, Host.Trigger) and joint forces (Host.SetJointForce).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unity's enum also has None, FreezePositionX, FreezePositionY, FreezePosition and FreezeAll,
    /// with the same values for the flags shared here; this stub has only these five.
    /// </summary>
    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePositionZ = 8,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezeRotation = 112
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

        /// <summary>
        /// This property is read-only in this stub. In Unity, setting a Rigidbody's position moves
        /// the body.
        /// </summary>
        public Vector3 position
        {
            get { return transform.position; }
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

        /// <summary>A force over one fixed step.</summary>
        public void AddForce(Vector3 force)
        {
            // The force changes velocity at once, through the setter, which also wakes the body.
            // Unity's default force mode collects the force and applies it during the next physics
            // step.
            if (!isKinematic) velocity += force / mass * Time.fixedDeltaTime;
        }

        public void AddRelativeForce(Vector3 force)
        {
            AddForce(transform.rotation * force);
        }

        /// <summary>Changes angularVelocity as if the inertia were the mass on every axis.</summary>
        public void AddTorque(Vector3 torque)
        {
            if (!isKinematic) angularVelocity += torque / mass * Time.fixedDeltaTime;
        }

        bool Frozen(RigidbodyConstraints axis)
        {
            return (constraints & axis) != 0;
        }

        internal void Step(float dt)
        {
            if (isKinematic) return;
            ConstantForce cf = GetComponent<ConstantForce>();
            // Only force is read from the ConstantForce here. Unity's component also has
            // relativeForce, torque and relativeTorque, which this stub lacks.
            if (cf != null && cf.enabled && cf.force != Vector3.zero) AddForce(cf.force);
            if (!wokenThisStep && v.magnitude < 0.005f && w.magnitude < 0.005f) sleeping = true;
            wokenThisStep = false;
            if (sleeping) return;
            v *= Math.Max(0, 1 - drag * dt);
            if (Frozen(RigidbodyConstraints.FreezePositionZ)) v.z = 0;
            w *= Math.Max(0, 1 - angularDrag * dt);
            w = new Vector3(Frozen(RigidbodyConstraints.FreezeRotationX) ? 0 : w.x, Frozen(RigidbodyConstraints.FreezeRotationY) ? 0 : w.y, Frozen(RigidbodyConstraints.FreezeRotationZ) ? 0 : w.z);
            if (w.magnitude > maxAngularVelocity) w = w.normalized * maxAngularVelocity;
            transform.position += v * dt;
            if (w.magnitude > 0) transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w.normalized) * transform.rotation;
        }
    }

    public class ConstantForce : Behaviour
    {
        public Vector3 force { get; set; }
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
            get { return Bounds.Of(transform, LocalCenter(), LocalSize()); }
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
        public Vector3 size { get; set; } = Vector3.one;

        internal override Vector3 LocalSize()
        {
            return size;
        }
    }

    /// <summary>
    /// This stub has no center property, so the sphere's bounds always sit on the transform.
    /// Unity's SphereCollider has a center that offsets them.
    /// </summary>
    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;

        internal override Vector3 LocalSize()
        {
            return Vector3.one * radius * 2;
        }
    }

    /// <summary>Upright (Y) capsule of radius 0.5.</summary>
    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float height { get; set; } = 2;

        internal override Vector3 LocalSize()
        {
            return new Vector3(1, Math.Max(height, 1), 1);
        }

        internal override Vector3 LocalCenter()
        {
            return center;
        }
    }

    /// <summary>
    /// convex and sharedMesh do not affect bounds here, so the base unit box is used. Unity sizes a
    /// mesh collider's bounds from its mesh.
    /// </summary>
    public class MeshCollider : Collider
    {
        public bool convex { get; set; }
        public Mesh sharedMesh { get; set; }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
        public Collider otherCollider { get; internal set; }
    }

    /// <summary>What a body's OnCollision* callback gets: the other side of the contact.</summary>
    public class Collision
    {
        public Collider collider { get; internal set; }
        public Rigidbody rigidbody { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }
    }

    /// <summary>
    /// This struct has no members, unlike Unity's RaycastHit, which carries the hit's point,
    /// normal, distance and collider.
    /// </summary>
    public struct RaycastHit
    {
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
    }

    public enum ConfigurableJointMotion
    {
        Locked,
        Limited,
        Free
    }

    /// <summary>A joint's settings; currentForce is what the host sets (Host.SetJointForce).</summary>
    public class Joint : Component
    {
        public Rigidbody connectedBody { get; set; }
        public Vector3 axis { get; set; } = Vector3.right;
        public Vector3 anchor { get; set; }
        public Vector3 connectedAnchor { get; set; }
        public bool autoConfigureConnectedAnchor { get; set; } = true;
        public bool enablePreprocessing { get; set; } = true;
        public Vector3 currentForce { get; internal set; }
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
            Host.AddReset(() => ignored.Clear());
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
