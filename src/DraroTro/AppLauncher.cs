/*
 * Defines an app entry with a bundle ID and numeric app ID, plus a per-platform handler interface.
 * AppLauncher asks its handler whether the app can be opened, then either opens it or sends the
 * user to its store page.
 */
namespace DraroTro
{
    using UnityEngine;

    public class AppLacuncherItem
    {
        // Bundle
        public string bundleId;

        // AppId
        public int appId;

    }

    public interface AppLauncherHandler
    {
        bool CanOpenApp(AppLacuncherItem item);

        void OpenApp(AppLacuncherItem item);

        void OpenStore(AppLacuncherItem item);
    }

    public class AppLauncher
    {
        private AppLauncherHandler handler;

        public AppLauncher(AppLauncherHandler handler)
        {
            this.handler = handler;
        }

        public void OpenApp(AppLacuncherItem item)
        {
            // Если установлен, то открываем
            if (this.handler.CanOpenApp(item))
            {
                this.handler.OpenApp(item);
            } else
            {
                // Или открываем в магазине
                this.handler.OpenStore(item);
            }
        }
    }
}
