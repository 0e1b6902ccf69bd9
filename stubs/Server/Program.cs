// Stand-in for the servers the app calls (app API, resource server, search, chat, realtime, MQTT broker): see ServerHost.
using System;
using System.Threading.Tasks;

namespace SolsaNo.Server
{
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            string Arg(string name, string fallback)
            {
                var i = Array.IndexOf(args, name);
                return i >= 0 && i + 1 < args.Length ? args[i + 1] : fallback;
            }

            var host = await ServerHost.StartAsync(Arg("--urls", "http://127.0.0.1:5080"), Arg("--seed", null),
                int.Parse(Arg("--mqtt-port", "1883")));
            Console.WriteLine($"server at {host.Url}, MQTT on port {host.MqttPort}");
            await host.WaitForShutdownAsync();
        }
    }
}
