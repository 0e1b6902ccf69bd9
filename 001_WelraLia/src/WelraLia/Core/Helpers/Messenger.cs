using TinyMessenger;

namespace WelraLia.Core.Helpers
{
    /// <summary>
    /// The one hub; the app registers this instance in its container too.
    /// </summary>
    public static class Messenger
    {
        public static ITinyMessengerHub Instance { get; } = new TinyMessengerHub();
    }
}
