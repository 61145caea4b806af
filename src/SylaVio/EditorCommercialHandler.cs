namespace SylaVio
{
    /// <summary>
    /// Ad handler with no SDK: it always reports loaded and showable, and Show tells the listener
    /// at once that the ad finished, so ad flows complete without displaying anything.
    /// </summary>
    public class EditorCommercialHandler : AdCommercialHandler
    {
        private AdCommercialListener listener;

        public EditorCommercialHandler(AdCommercialListener listener)
        {
            if (listener == null)
            {
                throw new UnityEngine.UnityException("Listener is null");
            }
            this.listener = listener;
        }
        public bool canShow()
        {
            return true;
        }

        public void Init()
        {
        }

        public bool isLoaded()
        {
            return true;
        }

        public void Show()
        {
            listener.OnAdCommercialFinished();
        }
    }
}
