// Host part for the Android device stand-in (AndroidJavaObject): the packages installed on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>The packages the device's package manager lists; none unless set.</summary>
        public static void SetInstalledPackages(params string[] names)
        {
            AndroidJavaObject.installedPackages = new List<string>(names);
        }
    }
}
