/*
 * Gives static access to the message hub, resolving it from the container on first use and caching
 * it; Dispose drops the cache so the next access resolves again.
 */
using FreshMvvm;
using TinyMessenger;

namespace SolsaNo.Services
{
    public static class Messenger
    {
        static TinyMessenger.ITinyMessengerHub _instance;
        public static TinyMessenger.ITinyMessengerHub Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FreshIOC.Container.Resolve<ITinyMessengerHub>();
                }

                return _instance;
            }
        }

        public static void Dispose()
        {
            _instance = null;
        }
    }
}
