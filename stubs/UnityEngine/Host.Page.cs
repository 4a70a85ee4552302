// Host part for the WebGL page stand-in (get_url, openWindow): the page's URL and the last window opened.
namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>The URL the page's get_url answers; empty by default and after a reset.</summary>
        public static void SetPageUrl(string url)
        {
            WebGLPage.SetUrl(url);
        }

        /// <summary>The URL the game last opened through the page's openWindow, or null.</summary>
        public static string LastOpenedWindow
        {
            get { return WebGLPage.LastWindow(); }
        }
    }
}
