/*
 * Opens a Facebook page, using the app deep link when the Facebook Android app is installed and
 * the web page otherwise. The installed-app check goes through Unity's Java bridge to the current
 * Android activity's package manager.
 */
using UnityEngine;

public class facebook_script : MonoBehaviour {

    public facebook_script() {

    }

    public void goto_facebook() {

        if (checkPackageAppIsPresent("com.facebook.katana")) {
            Application.OpenURL("fb://page/100000000000000");

        } else {
            Application.OpenURL("https://www.facebook.com/Aldelio-100000000000000/");
        }
    }

    /// <summary>
    /// Walks the getInstalledPackages(0) list item by item and returns true on the first
    /// packageName that compares equal to package, or false once the list is exhausted; it relies
    /// on Android Java classes, so it is for Android players.
    /// </summary>
    private bool checkPackageAppIsPresent(string package) {

        // Get Package manager and list of installed packages
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject PackageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject appList = PackageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);
        int num = appList.Call<int>("size");

        // Loop through the list of results to find if the check for app is present
        for (int i = 0; i < num; i++) {
            AndroidJavaObject appInfo = appList.Call<AndroidJavaObject>("get", i);
            string packageNew = appInfo.Get<string>("packageName");

            if (packageNew.CompareTo(package) == 0) {
                return true;
            }
        }
        return false;
    }


}
