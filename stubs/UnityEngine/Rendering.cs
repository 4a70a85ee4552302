// Stand-in for Unity's rendering types (Unity engine): Renderer, SpriteRenderer, LineRenderer,
// Material, Texture2D, Sprite, Mesh, Camera, Screen, Cursor and UnityEngine.Rendering's
// ShadowCastingMode and SortingGroup. State only: nothing is drawn. Bounds come from the transform.
using System;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
        public Material material { get; set; }
        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;

        /// <summary>World box centred on the object, as big as its world scale (a sprite: its size scaled).</summary>
        public Bounds bounds
        {
            get { return Bounds.Of(transform, Vector3.zero, LocalSize()); }
        }

        internal virtual Vector3 LocalSize()
        {
            return Vector3.one;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 size { get; set; } = Vector2.one;

        internal override Vector3 LocalSize()
        {
            return new Vector3(size.x, size.y, 0);
        }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];

        public int positionCount
        {
            get { return points.Length; }
            set { Array.Resize(ref points, Math.Max(0, value)); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            points[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return points[index];
        }
    }

    public class Material : Object
    {
        public int renderQueue = 3000;

        internal Material()
        {
        }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Mesh : Object
    {
    }

    public class Camera : Behaviour
    {
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5;

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        /// <summary>Screen pixels (0..Screen.width, 0..Screen.height; z = distance in front) to world, orthographic.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = orthographicSize;
            Vector3 local = new Vector3((p.x / Screen.width * 2 - 1) * h * aspect, (p.y / Screen.height * 2 - 1) * h, p.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = orthographicSize;
            return new Vector3((local.x / (h * aspect) + 1) / 2 * Screen.width, (local.y / h + 1) / 2 * Screen.height, local.z);
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    /// <summary>The window: 1280 x 720.</summary>
    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout;
    }

    public enum CursorMode
    {
        Auto
    }

    /// <summary>The mouse pointer's picture: the last SetCursor is kept readable (null = the system arrow).</summary>
    public static class Cursor
    {
        public static Texture2D current;

        static Cursor()
        {
            Host.AddReset(() => current = null);
        }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            current = texture;
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off,
        On
    }

    public class SortingGroup : Behaviour
    {
        public int sortingOrder { get; set; }
    }
}
