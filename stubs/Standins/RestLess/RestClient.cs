// Stands in for RestLess (package): RestClient.For<T> builds an implementation of a REST interface that sends real HTTP through the given HttpClient.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace RestLess
{
    public static class RestClient
    {
        public static T For<T>(HttpClient httpClient)
        {
            return For<T>(httpClient, new RestSettings());
        }

        public static T For<T>(HttpClient httpClient, RestSettings settings)
        {
            var proxy = DispatchProxy.Create<T, RestProxy>();
            var rest = (RestProxy)(object)proxy;
            rest.Client = httpClient;
            rest.Settings = settings;
            return proxy;
        }
    }

    internal class RestProxy : DispatchProxy
    {
        static readonly MethodInfo readMethod = typeof(RestProxy).GetMethod(nameof(Read), BindingFlags.NonPublic | BindingFlags.Instance);

        internal HttpClient Client;
        internal RestSettings Settings;

        protected override object Invoke(MethodInfo method, object[] args)
        {
            var http = method.GetCustomAttribute<HttpMethodAttribute>(true);
            var parameters = method.GetParameters();
            var values = new Dictionary<string, object>();
            HttpContent content = null;
            for (var i = 0; i < parameters.Length; i++)
            {
                if (parameters[i].IsDefined(typeof(ContentAttribute)))
                {
                    content = CreateContent(args[i]);
                }
                else
                {
                    values[parameters[i].Name] = args[i];
                }
            }

            var request = new HttpRequestMessage(new HttpMethod(http.Method), UriTemplate.Expand(http.Template, values)) { Content = content };
            if (method.ReturnType == typeof(Task))
            {
                return Send(request);
            }
            return readMethod.MakeGenericMethod(method.ReturnType.GetGenericArguments()[0]).Invoke(this, new object[] { request });
        }

        HttpContent CreateContent(object value)
        {
            if (value is FileInfo file)
            {
                var part = new StreamContent(file.OpenRead());
                part.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/octet-stream");
                return new MultipartFormDataContent { { part, "file", file.Name } };
            }
            return Settings.CreateContent(value);
        }

        // An error status throws HttpRequestException, so callers can tell a failed call.
        async Task<string> Send(HttpRequestMessage request)
        {
            using (request)
            using (var response = await Client.SendAsync(request).ConfigureAwait(false))
            {
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            }
        }

        async Task<TResult> Read<TResult>(HttpRequestMessage request)
        {
            var text = await Send(request).ConfigureAwait(false);
            return (TResult)Settings.ReadContent(text, typeof(TResult));
        }
    }

    /// <summary>
    /// RFC 6570 expansion of the forms the APIs use: {var}, {/var}, {?a,b} and {&amp;a}; null values are left out.
    /// </summary>
    internal static class UriTemplate
    {
        public static string Expand(string template, IDictionary<string, object> values)
        {
            var result = new StringBuilder();
            var position = 0;
            while (position < template.Length)
            {
                var open = template.IndexOf('{', position);
                if (open < 0)
                {
                    result.Append(template, position, template.Length - position);
                    break;
                }
                var close = template.IndexOf('}', open);
                result.Append(template, position, open - position);
                result.Append(ExpandExpression(template.Substring(open + 1, close - open - 1), values));
                position = close + 1;
            }
            return result.ToString();
        }

        static string ExpandExpression(string expression, IDictionary<string, object> values)
        {
            // Other RFC 6570 operators such as +, #, . and ; are not recognized, and neither are
            // modifiers like :3. The character stays in the name, which then matches no parameter
            // name, so the expression expands to nothing.
            var op = "/?&".IndexOf(expression[0]) >= 0 ? expression[0] : '\0';
            var names = (op == '\0' ? expression : expression.Substring(1)).Split(',');
            var defined = names.Where(name => values.TryGetValue(name, out var value) && value != null)
                .Select(name => (name, text: Uri.EscapeDataString(Convert.ToString(values[name], CultureInfo.InvariantCulture))))
                .ToList();
            if (defined.Count == 0)
            {
                return string.Empty;
            }

            switch (op)
            {
                case '/':
                    return string.Concat(defined.Select(x => "/" + x.text));
                case '?':
                case '&':
                    return op + string.Join("&", defined.Select(x => x.name + "=" + x.text));
                default:
                    return string.Join(",", defined.Select(x => x.text));
            }
        }
    }
}
