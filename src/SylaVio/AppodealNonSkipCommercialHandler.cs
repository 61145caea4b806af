/*
 * Wraps Appodeal rewarded video as an ad handler. Init registers this object for rewarded-video
 * callbacks, applies the test flag and initialises the SDK with the app key; each callback goes
 * straight to the listener. Show plays a video only when one is loaded and records the start time.
 * canShow uses that time to hold back another ad until thresholdSec seconds have passed.
 */
namespace SylaVio
{
    using AppodealAds.Unity.Api;
    using AppodealAds.Unity.Common;
    using UnityEngine;

    public class AppodealNonSkipCommercialHandler : AdCommercialHandler, IRewardedVideoAdListener
    {
        private AdCommercialListener listener;
        private string appKey;
        /// <summary>
        /// Таймаут между проигрышами рекламы в секундах.
        /// </summary>
        private float thresholdSec;
        private float lastStart;
        private bool isTest;

        /// <summary>
        /// Тип рекламы appodeal, Rewarded Video.
        /// </summary>
        private const int videoType = Appodeal.REWARDED_VIDEO;

        /// <summary>
        /// A listener is required because every callback forwards to it. A thresholdSec below 1
        /// turns the waiting period off.
        /// </summary>
        public AppodealNonSkipCommercialHandler(string appKey, AdCommercialListener listener, float thresholdSec, bool isTest = false)
        {
            this.thresholdSec = thresholdSec;
            if (listener == null)
            {
                throw new UnityException("Appodeal listener is null");
            }

            this.listener = listener;
            this.appKey = appKey;
            this.isTest = isTest;
        }

        public void Init()
        {
            Appodeal.setRewardedVideoCallbacks(this);
            Appodeal.disableLocationPermissionCheck();
            Appodeal.setTesting(this.isTest);
            Appodeal.initialize(this.appKey, videoType);
        }

        public bool isLoaded()
        {
            return Appodeal.isLoaded(videoType);
        }

        public void Show()
        {

            if (!isLoaded())
            {
                return;
            }

            // realtimeSinceStartup ignores time scale, so the wait is measured in real time even
            // while the game is paused.
            this.lastStart = Time.realtimeSinceStartup;

            Appodeal.show(videoType);
        }

        public void onRewardedVideoLoaded()
        {
            this.listener.OnAdCommercialLoaded();
        }

        public void onRewardedVideoFailedToLoad()
        {
            this.listener.OnAdCommercialFailedToLoad();
        }

        public void onRewardedVideoShown()
        {
            this.listener.OnAdCommercialShown();
        }

        public void onRewardedVideoClosed()
        {
            this.listener.OnAdCommercialClosed();
        }

        public void onRewardedVideoFinished(int amount, string name)
        {
           this.listener.OnAdCommercialFinished();
        }

        /// <summary>
        /// Example: with thresholdSec 86400 and an ad started at 100 s, this returns false until
        /// realtimeSinceStartup reaches 86500. Before the first Show, lastStart is 0 and the check
        /// is skipped.
        /// </summary>
        public bool canShow()
        {
            if (this.thresholdSec < 1)
            {
                return true;
            }

            if (this.lastStart > 0)
            {
                float current = Time.realtimeSinceStartup;
                float threshold = this.lastStart + this.thresholdSec;
                if (current < threshold) return false;
            }

            return true;
        }
    }
}
