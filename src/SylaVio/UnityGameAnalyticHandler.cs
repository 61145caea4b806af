/*
 * Sends analytics to Unity Analytics as custom events. LogEvent names the event by action and
 * passes category, description and value as parameters, and screens become "Screen: " events. It
 * also marks sessions on its own from Start, pause, resume and quit, so StartSession and
 * EndSession calls add further marks.
 */
namespace SylaVio
{
    using UnityEngine;
    using UnityEngine.Analytics;
    using System.Collections.Generic;

    public class UnityGameAnalyticHandler : MonoBehaviour, GameAnalyticHandler
    {
        void Start()
        {
            Analytics.CustomEvent("StartSession");
        }

        void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus) // Pause state (input gets here before app goes background).
            {
                Analytics.CustomEvent("StopSession");
            }
            else // Coming back from pause.
            {
                Analytics.CustomEvent("StartSession");
            }
        }

        void OnApplicationQuit()
        {
            Analytics.CustomEvent("StopSession");
        }

        public void StartSession()
        {
            Analytics.CustomEvent("StartSession");
        }

        public void EndSession()
        {
            Analytics.CustomEvent("StopSession");
        }

        public void LogScreen(string screenName)
        {
            Analytics.CustomEvent("Screen: " + screenName);
        }

        public void LogEvent(string category, string action, string desctiption, long value)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("Category", category);
            dict.Add("Desctiption", desctiption);
            dict.Add("Value", value);
            Analytics.CustomEvent(action, dict);
        }
    }
}
