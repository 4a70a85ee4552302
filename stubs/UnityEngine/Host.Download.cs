// Host part for the download stand-in (WWW, AssetBundle): what an address serves.
namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>
        /// Serves a bundle at the address: bundleRoot's children are its assets, by name. The tree
        /// leaves the scene and becomes an asset, as a downloaded bundle is.
        /// </summary>
        public static void ServeDownload(string url, GameObject bundleRoot)
        {
            WWW.Serve(url, bundleRoot);
        }
    }
}
