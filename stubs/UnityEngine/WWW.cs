// Stand-in for UnityEngine.WWW and AssetBundle (Unity engine; here the game maker's asset server):
// no network. A download answers what the host serves for that address (Host.ServeDownload), or
// fails with an error; it completes on its first MoveNext, that is when a coroutine yields it.
// A bundle is a tree of GameObjects: the served object's children are its assets, by name.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class WWW : IEnumerator
    {
        internal static Dictionary<string, GameObject> served = new Dictionary<string, GameObject>();

        readonly string url;
        bool done;

        public AssetBundle assetBundle { get; private set; }
        public string error { get; private set; }

        static WWW()
        {
            Host.AddReset(() => served.Clear());
        }

        public WWW(string url)
        {
            this.url = url;
        }

        public object Current
        {
            get { return null; }
        }

        /// <summary>Completes the download at once; false: there is nothing left to wait for.</summary>
        public bool MoveNext()
        {
            if (!done)
            {
                done = true;
                if (served.TryGetValue(url, out GameObject root)) assetBundle = new AssetBundle(root);
                else error = "Cannot resolve destination host: " + url;
            }
            return false;
        }

        public void Reset()
        {
        }

        /// <summary>Takes a tree out of the scene to hold it as a bundle's assets.</summary>
        internal static void Serve(string url, GameObject root)
        {
            if (root.transform.parent != null) root.transform.SetParent(null);
            foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
            {
                t.gameObject.asset = true;
                Host.objects.Remove(t.gameObject);
            }
            served[url] = root;
        }
    }

    public class AssetBundle : Object
    {
        readonly GameObject root;

        internal AssetBundle(GameObject root)
        {
            this.root = root;
            name = root.name;
        }

        /// <summary>The asset of that name: a child of the served object, or null.</summary>
        public Object LoadAsset(string name)
        {
            foreach (Transform t in root.transform)
            {
                if (t.name == name) return t.gameObject;
            }
            return null;
        }
    }
}
