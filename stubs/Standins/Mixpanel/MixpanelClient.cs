// Stand-in for the Mixpanel client: tracked events and people updates are printed to standard error, nothing is sent.
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Mixpanel
{
    public class MixpanelClient
    {
        readonly string token;
        readonly object deviceInfo;

        public MixpanelClient(string token, object deviceInfo = null)
        {
            this.token = token;
            this.deviceInfo = deviceInfo;
        }

        public Task TrackAsync(string @event, object distinctId, object properties)
        {
            Print(new { @event, token, distinct_id = distinctId, properties, device = deviceInfo });
            return Task.CompletedTask;
        }

        public Task PeopleSetAsync(object distinctId, object properties)
        {
            Print(new { token, distinct_id = distinctId, set = properties });
            return Task.CompletedTask;
        }

        static void Print(object message)
        {
            var serialize = MixpanelConfig.Global.SerializeJsonFn ?? (value => JsonConvert.SerializeObject(value));
            Console.Error.WriteLine("[mixpanel] " + serialize(message));
        }
    }

    public class MixpanelConfig
    {
        public static MixpanelConfig Global { get; } = new MixpanelConfig();

        public Func<object, string> SerializeJsonFn { get; set; }

        // Kept as set; the stand-in posts nothing.
        public Func<string, string, Task<bool>> AsyncHttpPostFn { get; set; }
    }
}
