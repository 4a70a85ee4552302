// Stand-in for UnityEngine.Rect and UnityEngine.Bounds (Unity engine): a 2D rectangle's size and an axis-aligned box.
using System;

namespace UnityEngine
{
    public struct Rect
    {
        public Vector2 size { get; internal set; }
    }

    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            extents = size * 0.5f;
        }

        public Vector3 center { get; }
        public Vector3 extents { get; }
        public Vector3 size { get { return extents * 2f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        /// <summary>The world box of a local box on the transform, sized by its world scale.</summary>
        internal static Bounds Of(Transform t, Vector3 localCenter, Vector3 localSize)
        {
            Vector3 s = Vector3.Scale(t.lossyScale, localSize);
            return new Bounds(t.TransformPoint(localCenter), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
        }
    }
}
