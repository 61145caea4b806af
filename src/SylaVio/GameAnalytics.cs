/*
 * GameAnalyticHandler is one backend that takes events, screens and session marks. GameAnalytics
 * is the front that collects handlers and adds a two-argument LogEvent for events without
 * description or value.
 */
namespace SylaVio
{
    /// <summary>
    /// http://appmetrica.yandex.ru/docs/ru/mobile-sdk-dg/android/preparations
    /// http://appmetrica.yandex.ru/docs/ru/mobile-sdk-dg/android/launching-session
    /// </summary>
    public interface GameAnalyticHandler
    {
        void LogEvent(string category, string action, string desctiption, long value);

        void LogScreen(string screenName);

        void StartSession();

        void EndSession();
    }

    public interface GameAnalytics
    {
        void AddHandler(GameAnalyticHandler handler);

        void LogEvent(string category, string action);

        void LogEvent(string category, string action, string desctiption, long value);

        void LogScreen(string screenName);

        void StartSession();

        void EndSession();
    }
}
