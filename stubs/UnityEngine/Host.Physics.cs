// The host part's physics and pointer calls: what Unity's physics engine and input modules detect and
// the stand-in does not. The host delivers collisions, triggers, joint forces, mouse and pointer
// events to objects, and they reach the components' callbacks as in Unity.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static partial class Host
    {
        static Collider ColliderOf(GameObject go)
        {
            Collider[] all = go.GetComponentsInChildren<Collider>(true);
            if (all.Length == 0) throw new ArgumentException(go.name + " has no Collider");
            return all[0];
        }

        /// <summary>False when Unity would not report the pair: an inactive object, a disabled collider, or an ignored pair.</summary>
        static bool CanTouch(Collider a, Collider b)
        {
            return a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy && a.enabled && b.enabled && !Physics.GetIgnoreCollision(a, b);
        }

        /// <summary>Sends to the collider's object and, if the Rigidbody sits on another object (a parent), to that one too.</summary>
        static void SendContact(Collider self, string method, object arg)
        {
            Send(self.gameObject, method, arg);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject) Send(rb.gameObject, method, arg);
        }

        static Collision MakeCollision(Collider other, Vector3 point)
        {
            ContactPoint cp = new ContactPoint { point = point, otherCollider = other };
            return new Collision { collider = other, rigidbody = other.attachedRigidbody, contacts = new[] { cp } };
        }

        /// <summary>
        /// Delivers OnCollisionEnter/Stay/Exit (phase "Enter", "Stay" or "Exit") between the first colliders of a and b
        /// (on the object or its children); each side gets a Collision describing the other, with the contact at the
        /// midpoint. Returns false, with nothing delivered, for a trigger collider, an inactive object, a disabled
        /// collider or a pair Physics ignores.
        /// </summary>
        public static bool Collide(GameObject a, GameObject b, string phase = "Enter")
        {
            Collider ca = ColliderOf(a), cb = ColliderOf(b);
            if (ca.isTrigger || cb.isTrigger || !CanTouch(ca, cb)) return false;
            Vector3 p = (a.transform.position + b.transform.position) / 2;
            Collision forA = MakeCollision(cb, p), forB = MakeCollision(ca, p);
            SendContact(ca, "OnCollision" + phase, forA);
            SendContact(cb, "OnCollision" + phase, forB);
            return true;
        }

        /// <summary>
        /// Delivers OnTriggerEnter/Stay/Exit(Collider other) to both sides. At least one of the colliders must be a
        /// trigger; returns false, with nothing delivered, otherwise or when the pair cannot touch (see Collide).
        /// </summary>
        public static bool Trigger(GameObject a, GameObject b, string phase = "Enter")
        {
            Collider ca = ColliderOf(a), cb = ColliderOf(b);
            if (!(ca.isTrigger || cb.isTrigger) || !CanTouch(ca, cb)) return false;
            SendContact(ca, "OnTrigger" + phase, cb);
            SendContact(cb, "OnTrigger" + phase, ca);
            return true;
        }

        /// <summary>Sets the force the joint carries.</summary>
        public static void SetJointForce(Joint j, Vector3 force)
        {
            j.currentForce = force;
        }

        /// <summary>Delivers OnMouseDown, OnMouseDrag, OnMouseUp, OnMouseUpAsButton, OnMouseEnter, OnMouseExit or OnMouseOver.</summary>
        public static void Mouse(GameObject go, string method)
        {
            if (Array.IndexOf(new[] { "OnMouseDown", "OnMouseDrag", "OnMouseUp", "OnMouseUpAsButton", "OnMouseEnter", "OnMouseExit", "OnMouseOver" }, method) < 0)
            {
                throw new ArgumentException("no mouse event " + method);
            }
            Send(go, method, null);
        }

        /// <summary>Calls the handlers of the first object from go up its parents that has any (all of them if everyLevel).</summary>
        static void Pointer<T>(GameObject go, bool everyLevel, Action<T, PointerEventData> call) where T : class
        {
            PointerEventData data = new PointerEventData();
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                bool found = false;
                foreach (Component c in t.gameObject.GetComponents<Component>())
                {
                    if (!(c is T h) || (c is Behaviour b && !b.isActiveAndEnabled)) continue;
                    found = true;
                    try
                    {
                        call(h, data);
                    }
                    catch (Exception ex)
                    {
                        Exceptions.Add(ex);
                        Console.Error.WriteLine(c.GetType().Name + " pointer event: " + ex);
                    }
                }
                if (found && !everyLevel) return;
            }
        }

        public static void PointerDown(GameObject go)
        {
            Pointer<IPointerDownHandler>(go, false, (h, d) => h.OnPointerDown(d));
        }

        public static void PointerClick(GameObject go)
        {
            Pointer<IPointerClickHandler>(go, false, (h, d) => h.OnPointerClick(d));
        }

        /// <summary>The pointer comes over go: every handler on go and its parents hears it.</summary>
        public static void PointerEnter(GameObject go)
        {
            Pointer<IPointerEnterHandler>(go, true, (h, d) => h.OnPointerEnter(d));
        }

        public static void PointerExit(GameObject go)
        {
            Pointer<IPointerExitHandler>(go, true, (h, d) => h.OnPointerExit(d));
        }
    }
}
