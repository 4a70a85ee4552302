// Stand-in for UnityEngine.Transform and RectTransform (Unity engine): local position, rotation
// and scale, parent and children in order, world values derived from the parent chain.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 localPositionV = Vector3.zero;
        internal Quaternion localRotationQ = Quaternion.identity;
        internal Vector3 localScaleV = Vector3.one;
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition
        {
            get { return localPositionV; }
            set { localPositionV = value; }
        }

        public Quaternion localRotation
        {
            get { return localRotationQ; }
            set { localRotationQ = value; }
        }

        public Vector3 localScale
        {
            get { return localScaleV; }
            set { localScaleV = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotationQ.eulerAngles; }
            set { localRotationQ = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return parentT == null ? localPositionV : parentT.TransformPoint(localPositionV); }
            set { localPositionV = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? localRotationQ : parentT.rotation * localRotationQ; }
            set { localRotationQ = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        /// <summary>
        /// This has no setter, while in Unity setting eulerAngles sets the world rotation.
        /// </summary>
        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = localScaleV;
                return parentT == null ? s : Vector3.Scale(parentT.lossyScale, s);
            }
        }

        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return parentT == null ? this : parentT.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 local = rotation * Vector3.Scale(lossyScale, p);
            return position + local;
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 d = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            Vector3 scale = lossyScale;
            if (parentT != null) parentT.children.Remove(this);
            parentT = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScaleV = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
            }
        }

        public Transform GetChild(int i)
        {
            return children[i];
        }

        public bool IsChildOf(Transform t)
        {
            for (Transform p = this; p != null; p = p.parentT)
            {
                if (p == t) return true;
            }
            return false;
        }

        /// <summary>Finds a child by name or by a "a/b/c" path, inactive children included.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform ch in t.children)
                {
                    if (!ch.destroyed && ch.name == part)
                    {
                        next = ch;
                        break;
                    }
                }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        /// <summary>
        /// This is plain localPosition and ignores anchors and pivot, while Unity measures it from
        /// the anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return localPosition; }
            set { localPosition = value; }
        }

        /// <summary>
        /// Only the size is set, equal to sizeDelta, and the position is zero; in Unity the anchors
        /// add to the size and the pivot sets the position.
        /// </summary>
        public Rect rect
        {
            get { return new Rect { size = sizeDelta }; }
        }
    }
}
