namespace SylaVio
{
    /// <summary>
    /// Обработчик рекламы
    /// </summary>
    public interface AdCommercialHandler
    {
        /// <summary>
        /// Called once before any Show, isLoaded or canShow.
        /// </summary>
        void Init();
        /// <summary>
        /// Показать рекламу
        /// </summary>
        void Show();
        /// <summary>
        /// Реклама загружена?
        /// </summary>
        bool isLoaded();
        /// <summary>
        /// Можно показать рекламу?
        /// </summary>
        bool canShow();
    }

    /// <summary>
    /// Receives the ad events of a handler.
    /// </summary>
    public interface AdCommercialListener
    {
        void OnAdCommercialLoaded();

        void OnAdCommercialFailedToLoad();

        void OnAdCommercialShown();

        void OnAdCommercialClosed();

        void OnAdCommercialFinished();
    }

    /// <summary>
    /// Ad access keyed by content type. Every method defaults to the "default" type.
    /// </summary>
    public interface AdCommercial
    {
        /// <summary>
        /// Создание третьих патитипантов
        /// </summary>
        void Init();
        /// <summary>
        /// At most one handler per content type.
        /// </summary>
        void AddHandler(string cType, AdCommercialHandler handler);
        void RemoveHandler(string cType, AdCommercialHandler handler);

        /// <summary>
        /// Показать рекламу
        /// </summary>
        /// <param name="cType">Тип контента.</param>
        void Show(string cType = "default", float threshold = 0);
        /// <summary>
        /// Реклама загружена?
        /// </summary>
        /// <param name="cType">Тип контента.</param>
        /// <returns>Загружена или нет?</returns>
        bool isLoaded(string cType = "default");
        /// <summary>
        /// Можно ли показать рекламу.
        /// Ест таймаут между показом рекламы или ограничение на количество проигрышей?
        /// </summary>
        /// <param name="cType">Тип контента.</param>
        /// <returns>Можно ли показать рекламу?</returns>
        bool canShowCommercial(string cType = "default");
    }
}
