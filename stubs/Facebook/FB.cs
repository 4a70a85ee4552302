// Stand-in for the Facebook SDK for Unity (Facebook.Unity): analytics only. Nothing in the game
// initialises the SDK, so it stays uninitialised and its events are dropped.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized
        {
            get { return false; }
        }

        /// <summary>Drops the event: the SDK is never initialised here.</summary>
        public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters)
        {
        }
    }
}
