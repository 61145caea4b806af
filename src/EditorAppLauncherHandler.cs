/// <summary>
/// Editor app launcher handler.
/// </summary>
using DraroTro;
using UnityEngine;

class EditorAppLauncherHandler : AppLauncherHandler
{
    /// <summary>
    /// Returning false routes every AppLauncher.OpenApp call to OpenStore, so in the editor only
    /// the store message is logged.
    /// </summary>
    public bool CanOpenApp(AppLacuncherItem item)
    {
        return false;
    }

    public void OpenApp(AppLacuncherItem item)
    {
        Debug.Log("Try to open application: " + item.bundleId);
    }

    public void OpenStore(AppLacuncherItem item)
    {
        Debug.Log("Try to search app " + item.bundleId + " in store");
    }
}
