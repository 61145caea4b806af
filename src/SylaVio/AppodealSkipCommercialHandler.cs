/*
 * Wraps Appodeal skippable video as an ad handler with no waiting period, since canShow always
 * returns true. Init confirms the skippable type, registers this object for its callbacks and
 * initialises the SDK with the app key; each callback is forwarded to the listener.
 */
namespace SylaVio
{
    using AppodealAds.Unity.Api;
    using AppodealAds.Unity.Common;

    public class AppodealSkipCommercialHandler : AdCommercialHandler, ISkippableVideoAdListener
    {
        private AdCommercialListener listener;
        private string appKey;
        private const int videoType = Appodeal.SKIPPABLE_VIDEO;

        public AppodealSkipCommercialHandler(string appKey, AdCommercialListener listener)
        {
            if (listener == null)
            {
                throw new UnityEngine.UnityException("Appodeal listener is null");
            }

            this.listener = listener;
            this.appKey = appKey;
        }

        public void Init()
        {
            Appodeal.confirm(videoType);
            Appodeal.setSkippableVideoCallbacks(this);

            Appodeal.disableLocationPermissionCheck();
            Appodeal.initialize(this.appKey, videoType);
        }

        public bool isLoaded()
        {
            return Appodeal.isLoaded(videoType);
        }

        public void Show()
        {
            // When nothing is loaded, the listener is told at once that the ad finished, so a
            // caller waiting for completion carries on even though no ad plays.
            if (!isLoaded())
            {
                this.listener.OnAdCommercialFinished();
                return;
            }

            Appodeal.show(videoType);
        }

        public void onSkippableVideoLoaded()
        {
            this.listener.OnAdCommercialLoaded();
        }

        public void onSkippableVideoFailedToLoad()
        {
            this.listener.OnAdCommercialFailedToLoad();
        }

        public void onSkippableVideoShown()
        {
            this.listener.OnAdCommercialShown();
        }

        public void onSkippableVideoFinished()
        {
            this.listener.OnAdCommercialFinished();
        }

        public void onSkippableVideoClosed()
        {
            this.listener.OnAdCommercialClosed();
        }

        public bool  canShow()
        {
            return true;
        }
    }
}
