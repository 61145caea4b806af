/*
 * Persistent object that survives scene loads and owns the ad and analytics services. Start builds
 * the ad service with one Appodeal rewarded-video handler under "default", and builds analytics
 * from the Unity Analytics and AppMetrica components set in the inspector. It registers itself as
 * the ad listener and relays each ad event, through UniRx's main-thread dispatcher, to the
 * listener given by SetCommercialListener. It also logs loaded scenes as screens and shows or
 * hides the exit object or quits.
 */
namespace SylaVio
{
    using UnityEngine;
    using UniRx;

    public interface ICommon
    {
        /// <summary>
        /// Получить обработчик рекламы.
        /// </summary>
        /// <returns>Обработчик рекламы.</returns>
        AdCommercial GetAdCommercial();

        /// <summary>
        /// Получить аналайтикс.
        /// </summary>
        /// <returns>Обработчик аналитики.</returns>
        GameAnalytics GetGameAnalytics();
    }

    public class Common : FRSingleton<Common>, AdCommercialListener, ICommon
    {
        public GameObject exitGO;

        public UnityGameAnalyticHandler unityAnalyticHandler;
        public AppMetricaHandler appMetricaHandler;
        /// <summary>
        /// Third party Appodeal initialize string key.
        /// </summary>
        private string appKey = "YOUR_APPODEAL_APP_KEY";

        private AdCommercialImpl adCommercial;
        private AdCommercialListener proxyCommercialListener;

        private GameAnalytics analytic;

        void Awake()
        {

            DontDestroyOnLoad(this);
        }

        void Start() 
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            // The handler allows one ad per 60 * 60 * 24 = 86400 seconds. An exception here is
            // only logged, so analytics setup still runs; depending on where it was thrown,
            // GetAdCommercial may return null.
            try {
                /// Third party commercial 
                AdCommercialHandler appodealHander = new AppodealNonSkipCommercialHandler(appKey, this, 60 * 60 * 24);
                this.adCommercial = new AdCommercialImpl();
                this.adCommercial.AddHandler("default", appodealHander);
                this.adCommercial.Init();
            } catch (System.Exception e) {
                Debug.Log("AdCommercial: " + e.Message);
            }
                /// Analytic
            this.analytic = new GameAnalyticsImpl();
            // Both fields must be assigned: GameAnalyticsImpl ignores a NullReferenceException
            // only in LogEvent, not in LogScreen or the session calls.
            this.analytic.AddHandler(unityAnalyticHandler);
            this.analytic.AddHandler(appMetricaHandler);
        }

 
        /// <summary>
        /// Each event is posted through MainThreadDispatcher so the listener runs on the main
        /// thread. The ?. inside the lambda covers a listener cleared between posting and running;
        /// the other relays below work the same way.
        /// </summary>
        public void OnAdCommercialLoaded()
        {
            if (proxyCommercialListener == null) {
                return;
            }

            MainThreadDispatcher.Post((_) => this.proxyCommercialListener?.OnAdCommercialLoaded(), null);
        }

        public void OnAdCommercialFailedToLoad()
        {
            if (proxyCommercialListener == null) {
                return;
            }

            MainThreadDispatcher.Post((_) => this.proxyCommercialListener?.OnAdCommercialFailedToLoad(), null);
        }

        public void OnAdCommercialShown()
        {
            if (proxyCommercialListener == null) {
                return;
            }

            MainThreadDispatcher.Post((_) => this.proxyCommercialListener?.OnAdCommercialShown(), null);
        }

        public void OnAdCommercialClosed()
        {
            if (proxyCommercialListener == null) {
                return;
            }

            MainThreadDispatcher.Post((_) => this.proxyCommercialListener?.OnAdCommercialClosed(), null);
        }

        public void OnAdCommercialFinished()
        {
            if (proxyCommercialListener == null) {
                return;
            }

            MainThreadDispatcher.Post((_) => this.proxyCommercialListener?.OnAdCommercialFinished(), null);
        }

        /// <summary>
        /// Replaces any earlier listener; null stops relaying, since every ad event then returns
        /// before posting.
        /// </summary>
        public void SetCommercialListener(AdCommercialListener listener)
        {
			this.proxyCommercialListener = listener;
        }

        public AdCommercial GetAdCommercial()
        {
            return this.adCommercial;
        }

        public GameAnalytics GetGameAnalytics()
        {
            return this.analytic;
        }

        /// <summary>
        /// Valid only after Start, because analytic is null until then.
        /// </summary>
        public void OnSceneWasLoaded(string sceneName)
        {
            this.analytic.LogScreen(sceneName);
        }

        public void OnSceneWasUnloaded(string sceneName)
        {
        }

        public void ShowExitCanvas()
        {
            this.exitGO.SetActive(true);
        }

        public void HideExitCanvas()
        {
            this.exitGO.SetActive(false);
        }

        public void ExitGame()
        {
            Application.Quit();
        }
    }
}
