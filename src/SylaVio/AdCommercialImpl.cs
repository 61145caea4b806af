/*
 * Routes ad calls to handlers kept in a dictionary keyed by content type string. Handlers are
 * added and removed by key, and Init initialises every handler registered so far. Show, isLoaded
 * and canShowCommercial forward to the handler for the given key, which defaults to "default".
 * Adding a key already present, or using or removing an absent key, throws.
 */
namespace SylaVio
{
    using System;
    using System.Collections.Generic;

    public class AdCommercialImpl : AdCommercial
    {
        private Dictionary<string, AdCommercialHandler> handlers;

        public AdCommercialImpl()
        {
            this.handlers = new Dictionary<string, AdCommercialHandler>();
        }

        /// <summary>
        /// Добавить обработчик
        /// </summary>
        /// <param name="cType">Тип контента</param>
        /// <param name="handler">Обработчик</param>
        public void AddHandler(string cType, AdCommercialHandler handler)
        {
            if (this.handlers.ContainsKey(cType))
            {
                throw new Exception("This type of handler it's already added.");
            }

            this.handlers.Add(cType, handler);
        }

        /// <summary>
        /// Удалить обработчик
        /// </summary>
        /// <param name="cType">Тип контента</param>
        public void RemoveHandler(string cType, AdCommercialHandler handler)
        {
            if (!this.handlers.ContainsKey(cType))
            {
                throw new Exception("Can't remove handler. Handler do not exist.");
            }

            // The handler argument is not compared; whatever handler is stored under cType is
            // removed.
            this.handlers.Remove(cType);
        }

        /// <summary>
        /// Only handlers registered at the time of the call are initialised.
        /// </summary>
        public void Init()
        {
            foreach (KeyValuePair<string, AdCommercialHandler> handler in this.handlers)
            {
                handler.Value.Init();
            }
        }

        public void Show(string cType = "default", float threshold = 0)
        {
            if (!this.handlers.ContainsKey(cType))
            {
                throw new Exception("Can't call method Show. Handler do not exist.");
            }

            this.handlers[cType].Show();
        }

        public bool isLoaded(string cType = "default")
        {
            if (!this.handlers.ContainsKey(cType))
            {
                throw new Exception("Can't call method isLoaded. Handler do not exist.");
            }

            return this.handlers[cType].isLoaded();
        }

        /// <summary>
        /// Forwards to the handler's canShow, where any waiting period between ads is applied.
        /// </summary>
        public bool canShowCommercial(string cType = "default")
        {
            if (!this.handlers.ContainsKey(cType))
            {
                throw new Exception("Can't call method isLoaded. Handler do not exist.");
            }

            return this.handlers[cType].canShow();
        }
    }
}
