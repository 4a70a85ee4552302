// Stand-in for UnityEngine.AndroidJavaObject and AndroidJavaClass (Unity's bridge to the Android
// device's Java): only the package-manager calls the game makes, over a list of installed packages
// that is empty unless the host sets it (Host.SetInstalledPackages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal static List<string> installedPackages = new List<string>();

        readonly string className;
        readonly object state;

        static AndroidJavaObject()
        {
            Host.AddReset(() => installedPackages = new List<string>());
        }

        internal AndroidJavaObject(string className, object state)
        {
            this.className = className;
            this.state = state;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            switch (className + "." + methodName)
            {
                case "android.app.Activity.getPackageManager":
                    return (T)(object)new AndroidJavaObject("android.content.pm.PackageManager", null);
                case "android.content.pm.PackageManager.getInstalledPackages":
                    return (T)(object)new AndroidJavaObject("java.util.List", new List<string>(installedPackages));
                case "java.util.List.size":
                    return (T)(object)((List<string>)state).Count;
                case "java.util.List.get":
                    return (T)(object)new AndroidJavaObject("android.content.pm.PackageInfo", ((List<string>)state)[Convert.ToInt32(args[0])]);
            }
            // Any other member throws InvalidOperationException in this stub, while Unity's bridge
            // can call any Java method and reports a missing one as an AndroidJavaException.
            throw Missing(methodName);
        }

        public T Get<T>(string fieldName)
        {
            if (className == "android.content.pm.PackageInfo" && fieldName == "packageName") return (T)state;
            throw Missing(fieldName);
        }

        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                return (T)(object)new AndroidJavaObject("android.app.Activity", null);
            }
            throw Missing(fieldName);
        }

        Exception Missing(string member)
        {
            return new InvalidOperationException("java.lang.NoSuchMethodError: " + className + "." + member + " (not in the Android stand-in)");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, null)
        {
        }
    }
}
