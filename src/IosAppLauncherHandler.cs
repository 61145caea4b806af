/*
 * CanOpenApp returns false, so AppLauncher always calls OpenStore, which opens the App Store page
 * for the item's numeric app ID.
 */
using DraroTro;
/// <summary>
/// Ios app launcher handler.
/// </summary>
using UnityEngine;

class IosAppLauncherHandler : AppLauncherHandler
{
    public bool CanOpenApp(AppLacuncherItem item)
    {
        return false;
    }

    public void OpenApp(AppLacuncherItem item)
    {
        Application.OpenURL("itms-apps://itunes.apple.com/app/id" + item.appId);
    }

    public void OpenStore(AppLacuncherItem item)
    {
        Application.OpenURL("itms-apps://itunes.apple.com/app/id" + item.appId);
    }
}
