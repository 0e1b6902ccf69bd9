using System;

namespace SolsaNo.Helpers
{
    /// <summary>
    /// A push that starts the app becomes an app link: droplii://open?type=N[&amp;contentUri=…][&amp;payload=…]
    /// (the scheme and host MainActivity declares). App.OnAppLinkRequestReceived reads it back.
    /// </summary>
    public static class LaunchArgumentsFactory
    {
        public const string Scheme = "droplii";
        public const string Host = "open";

        public static string Create(PushType pushType, string contentUri = null, string payload = null)
        {
            var query = $"type={(int)pushType}";
            if (contentUri != null)
                query += "&contentUri=" + Uri.EscapeDataString(contentUri);
            if (payload != null)
                query += "&payload=" + Uri.EscapeDataString(payload);

            return new UriBuilder(Scheme, Host) { Query = query }.Uri.AbsoluteUri;
        }
    }
}
