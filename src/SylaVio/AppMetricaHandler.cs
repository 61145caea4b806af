/*
 * Sends analytics to AppMetrica. Events carry category, description and value as parameters under
 * the action name, and screens become events named "Screen: " plus the name. As a MonoBehaviour it
 * also reports session start on Start and on resume, and session stop on pause and quit, besides
 * StartSession and EndSession.
 */
namespace SylaVio
{
    using UnityEngine;
    using System.Collections.Generic;

    public class AppMetricaHandler : MonoBehaviour, GameAnalyticHandler
    {
        /// <summary>
        /// The action becomes the event name; the other three fields become its parameters.
        /// </summary>
        public void LogEvent(string category, string action, string desctiption, long value)
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add("Category", category);
            dict.Add("Desctiption", desctiption);
            dict.Add("Value", value);
            AppMetrica.Instance.ReportEvent(action, dict);
        }

        public void LogScreen(string screenName)
        {
            AppMetrica.Instance.ReportEvent("Screen: " + screenName);
        }

        public void StartSession()
        {
            AppMetrica.Instance.ReportEvent("StartSession");
        }

        public void EndSession()
        {
            AppMetrica.Instance.ReportEvent("StopSession");
        }

        void Start()
        {
            AppMetrica.Instance.ReportEvent("StartSession");
        }

        void OnApplicationPause(bool pauseStatus)
        {
            if (pauseStatus) // Pause state (input gets here before app goes background).
            {
                AppMetrica.Instance.ReportEvent("StopSession");
            }
            else // Coming back from pause.
            {
                AppMetrica.Instance.ReportEvent("StartSession");
            }
        }

        void OnApplicationQuit()
        {
            AppMetrica.Instance.ReportEvent("StopSession");
        }
    }
}
