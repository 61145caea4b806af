/*
 * Launches an installed Android app by package name through the current Unity activity's package
 * manager, and opens its store page when launching fails. CanOpenApp is true for every item, so
 * AppLauncher always tries OpenApp first.
 */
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
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject launchIntent = null;
        // Any exception while resolving or starting the launch intent sends the user to the store
        // page instead.
        try
        {
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", package);
            currentActivity.Call("startActivity", launchIntent);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
            OpenStore(item);
        }
        finally
        {
            // The Java wrappers are disposed whether or not the launch worked; launchIntent is
            // checked because it stays null when the lookup threw.
            unityPlayer.Dispose();
            currentActivity.Dispose();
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
