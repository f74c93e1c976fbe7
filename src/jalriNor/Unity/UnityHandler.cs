using System;

namespace jalriNor.Unity
{
    /// <summary>
    /// Receives the native platform's answers; the platform invokes these delegates.
    /// </summary>
    public class UnityHandler : SingletonScript<UnityHandler>
    {
        public enum Message
        {
            onFullScreenClosed
        }

        public delegate void OnPickPhoto(string path);

        public Action<Message> onHandle;
        /// <summary>Purchase code (see PayCode).</summary>
        public Action<int> onPurchaseSuccess;
        /// <summary>Seconds since 1970.</summary>
        public Action<long> onGetServerTime;
        public OnPickPhoto onPickPhoto;
    }
}
