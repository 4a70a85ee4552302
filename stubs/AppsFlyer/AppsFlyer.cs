// Stand-in for the AppsFlyer SDK for Unity (analytics): an event is printed with its values instead
// of being sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AppsFlyer
{
    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        string values = string.Join(", ", eventValues.Select(kv => kv.Key + "=" + kv.Value));
        Debug.Log("AppsFlyer event: " + eventName + " {" + values + "}");
    }
}
