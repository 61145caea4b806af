using System;
using DraroTro;
using UnityEngine;

/// <summary>
/// Android app launcher handler.
/// </summary>
class AndroidAppLauncherHandler : AppLauncherHandler
{
    public bool CanOpenApp(AppLacuncherItem item)
    {
        return true;
    }

    public void OpenApp(AppLacuncherItem item)
    {
        string package = item.bundleId;
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = ca.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject launchIntent = null;
        try
        {
            // getLaunchIntentForPackage returns null for an app that is not installed, so
            // startActivity throws and the catch opens the store.
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", package);
            ca.Call("startActivity", launchIntent);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            OpenStore(item);
        }
        finally
        {
            up.Dispose();
            ca.Dispose();
            packageManager.Dispose();
            if (launchIntent != null)
                launchIntent.Dispose();
        }
    }

    public void OpenStore(AppLacuncherItem item)
    {
        Application.OpenURL("market://details?id=" + item.bundleId);
    }
}
