// Stands in for RestLess (package): settings of a generated client; JsonRestSettings (RestLess.JsonNet) writes and reads JSON with Newtonsoft.
using System;
using System.Globalization;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;

namespace RestLess
{
    public class RestSettings
    {
        /// <summary>
        /// Makes the handler of a client RestLess creates itself; a client passed to RestClient.For is used as it is.
        /// </summary>
        public Func<HttpMessageHandler> HttpMessageHandlerFactory { get; set; }

        /// <summary>
        /// Without a serializer a body goes as plain text.
        /// </summary>
        protected internal virtual HttpContent CreateContent(object value)
        {
            return new StringContent(Convert.ToString(value, CultureInfo.InvariantCulture), Encoding.UTF8, "text/plain");
        }

        protected internal virtual object ReadContent(string text, Type type)
        {
            return type == typeof(string) ? text : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }

    public class JsonRestSettings : RestSettings
    {
        protected internal override HttpContent CreateContent(object value)
        {
            return new StringContent(JsonConvert.SerializeObject(value), Encoding.UTF8, "application/json");
        }

        protected internal override object ReadContent(string text, Type type)
        {
            return JsonConvert.DeserializeObject(text, type);
        }
    }
}
