/*
 * Reaches Android's PackageManager through Unity's JNI bridge, starting each time from
 * UnityPlayer.currentActivity. One helper walks the installed-package list looking for an exact
 * name match. The other asks for the package's launch intent and, when Android returns one, starts
 * it from the current activity.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UniRx;

public class AppMgr : MonoBehaviour
{
    public Button lanrerelBtn;

    // Use this for initialization
    void Start()
    {
        lanrerelBtn.OnClickAsObservable().Subscribe(_ =>
        {
        });
    }

    // Update is called once per frame
    void Update()
    {

    }

    private bool CheckAPKInstall(string pkgName)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject pm = jo.Call<AndroidJavaObject>("getPackageManager");

        // Flag 0 asks for the plain PackageInfo list, and the loop reads only packageName from
        // each entry.
        AndroidJavaObject appL = pm.Call<AndroidJavaObject>("getInstalledPackages", 0);
        int packageCount = appL.Call<int>("size");
        for (int i = 0; i < packageCount; i++)
        {
            AndroidJavaObject cur = appL.Call<AndroidJavaObject>("get", i);
            string pkg = cur.Get<string>("packageName");
            // Returns at the first entry whose name compares equal, so with "com.a.b" installed
            // the scan stops there. An empty list, or no match, falls through to false.
            if (pkg.CompareTo(pkgName) == 0)
            {
                return true;
            }
        }

        return false;
    }

    private void OpenPackage(string pkgName)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject context = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                using (AndroidJavaObject packageManager = context.Call<AndroidJavaObject>("getPackageManager"))
                {
                    // Android returns null when the package is absent or has no launchable
                    // activity, and then nothing is started. The using blocks release every Java
                    // proxy whether or not the activity starts.
                    using (AndroidJavaObject intent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", pkgName))
                    {
                        if (intent != null)
                        {
                            context.Call("startActivity", intent);
                        }
                    }
                }
            }
        }
    }
}
