// Stand-in for UnityEngine.SceneManagement (Scene, SceneManager) and AsyncOperation (Unity
// engine): scenes are built by the builders the host registers by name.
using System.Collections;

namespace UnityEngine
{
    /// <summary>A scene load: progress stops at 0.9 while allowSceneActivation is false, then the scene switches at the next frame.</summary>
    public class AsyncOperation : IEnumerator
    {
        internal string scene;
        internal bool dropped;

        public float progress;
        public bool allowSceneActivation = true;
        public bool isDone;

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return !isDone && !dropped;
        }

        public void Reset()
        {
        }

        internal bool Step()
        {
            if (progress < 0.9f)
            {
                progress = progress + 0.45f >= 0.9f ? 0.9f : progress + 0.45f;
                return false;
            }
            return allowSceneActivation;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = Host.activeScene };
        }

        /// <summary>Loads at the end of the current frame, as Unity does.</summary>
        public static void LoadScene(string name)
        {
            Host.pendingScene = name;
        }

        public static AsyncOperation LoadSceneAsync(string name)
        {
            AsyncOperation op = new AsyncOperation { scene = name };
            Host.asyncOps.Add(op);
            return op;
        }
    }
}
