/*
 * Fans each analytics call out to every added handler in the order they were added. Handlers sit
 * in a plain list, so a handler added twice logs twice. The two-argument LogEvent fills in an
 * empty description and a value of 0.
 */
namespace SylaVio
{
    using System.Collections.Generic;

    public class GameAnalyticsImpl : GameAnalytics
    {
        private List<GameAnalyticHandler> handlers;

        public GameAnalyticsImpl()
        {
            this.handlers = new List<GameAnalyticHandler>();
        }

        public void AddHandler(GameAnalyticHandler handler)
        {
            this.handlers.Add(handler);
        }

        public void StartSession()
        {
            if (this.handlers.Count == 0)
            {
                return;
            }

            foreach (GameAnalyticHandler handler in this.handlers)
            {
                handler.StartSession();
            }
        }

        public void EndSession()
        {
            if (this.handlers.Count == 0)
            {
                return;
            }

            foreach (GameAnalyticHandler handler in this.handlers)
            {
                handler.EndSession();
            }
        }

        public void LogScreen(string screenName)
        {
            if (this.handlers.Count == 0)
            {
                return;
            }

            // Here and in the session calls, a NullReferenceException, such as from a null entry,
            // stops the loop and reaches the caller, so the remaining handlers are skipped.
            foreach (GameAnalyticHandler handler in this.handlers)
            {
                handler.LogScreen(screenName);
            }
        }

        public void LogEvent(string category, string action)
        {
            if (this.handlers.Count == 0)
            {
                return;
            }

            // A NullReferenceException is swallowed, and the handlers after the one that threw
            // still log.
            foreach (GameAnalyticHandler handler in this.handlers)
            {
                try {
                    handler.LogEvent(category, action, string.Empty, 0);
                } catch (System.NullReferenceException) {
                }
            }
        }

        public void LogEvent(string category, string action, string desctiption, long value)
        {
            if (this.handlers.Count == 0)
            {
                return;
            }

            foreach (GameAnalyticHandler handler in this.handlers)
            {
                // A null entry in the list is passed over this way too, since calling on it throws
                // NullReferenceException.
                try {
                    handler.LogEvent(category, action, desctiption, value);
                } catch (System.NullReferenceException) {
                }
            }
        }
    }
}
