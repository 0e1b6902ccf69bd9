// Stand-in for the servers the app calls: one ASP.NET Core program on this machine, data in memory from a JSON seed.
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace SolsaNo.Server
{
    public class ServerHost : IAsyncDisposable
    {
        WebApplication app;
        public Store Store { get; private set; }
        public Broker Broker { get; private set; }
        public string Url { get; private set; }
        public int MqttPort => Broker.Port;

        /// <summary>
        /// Starts the HTTP routes on <paramref name="urls"/> (port 0 picks a free one) and the MQTT broker.
        /// </summary>
        public static async Task<ServerHost> StartAsync(string urls, string seedPath, int mqttPort = 1883)
        {
            var host = new ServerHost { Store = Store.Load(seedPath) };
            host.Broker = new Broker(host.Store, mqttPort);
            await host.Broker.StartAsync();

            var builder = WebApplication.CreateBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls(urls);
            host.app = builder.Build();
            AppRoutes.Map(host.app, host.Store, host.Broker);
            AccountRoutes.Map(host.app, host.Store, host.Broker);
            RecipeRoutes.Map(host.app, host.Store, host.Broker);
            OilRoutes.Map(host.app, host.Store, host.Broker);
            ContactRoutes.Map(host.app, host.Store, host.Broker);
            ChatRoutes.Map(host.app, host.Store, host.Broker);
            await host.app.StartAsync();
            host.Url = host.app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
            return host;
        }

        public Task WaitForShutdownAsync() => app.WaitForShutdownAsync();

        public async ValueTask DisposeAsync()
        {
            await app.StopAsync();
            await app.DisposeAsync();
            await Broker.StopAsync();
        }
    }
}
