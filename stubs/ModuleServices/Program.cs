// Stand-in for the local services the program talks to (core, drafting, alert export, coordinator, cow data): one host on their ports.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace ModuleServices
{
    public static class Program
    {
        /// <summary>
        /// The module each port belongs to; a port listens while one of its modules runs.
        /// </summary>
        private static readonly (string Module, int Port, HttpProtocols Protocols)[] Ports =
        {
            ("core", 12000, HttpProtocols.Http1),
            ("drafting", 12000, HttpProtocols.Http1),
            ("alertExport", 12002, HttpProtocols.Http1),
            ("drafting", 12100, HttpProtocols.Http2),
            ("core", 12101, HttpProtocols.Http2),
            ("alertExport", 12102, HttpProtocols.Http2),
            ("coordinator", 12103, HttpProtocols.Http2),
            ("cowData", 12104, HttpProtocols.Http2),
        };

        /// <summary>
        /// Runs until stopped; `--data path` names the data file, else data.json beside the program.
        /// </summary>
        public static async Task Main(string[] args)
        {
            var index = Array.IndexOf(args, "--data");
            var dataFile = index >= 0 && index + 1 < args.Length ? args[index + 1] : Path.Combine(AppContext.BaseDirectory, "data.json");
            await using var app = await StartAsync(dataFile);
            await app.WaitForShutdownAsync();
        }

        /// <summary>
        /// Starts the modules the data file marks as running; stop and dispose the result to end them.
        /// </summary>
        public static async Task<WebApplication> StartAsync(string dataFile)
        {
            var state = new ModuleState(dataFile);
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.Services.AddSingleton(state);
            // Clients reconnect while the host stops; their new connections must not hold the stop for the default 30 s.
            builder.Services.Configure<HostOptions>(options => options.ShutdownTimeout = TimeSpan.FromSeconds(1));
            builder.Services.AddGrpc();
            builder.Services.AddSignalR().AddNewtonsoftJsonProtocol();
            builder.WebHost.ConfigureKestrel(kestrel =>
            {
                foreach (var port in Ports.Where(p => state.IsRunning(p.Module)).DistinctBy(p => p.Port))
                {
                    kestrel.ListenLocalhost(port.Port, listen => listen.Protocols = port.Protocols);
                }
            });
            if (state.IsRunning("core"))
            {
                builder.Services.AddHostedService<TickService>();
            }

            var app = builder.Build();
            if (state.IsRunning("core"))
            {
                RestApi.MapCore(app, state);
                app.MapHub<AuthHub>("/hubs/auth").RequireHost("*:12000");
                app.MapHub<UptimeHub>("/hubs/uptime").RequireHost("*:12000");
                app.MapGrpcService<CoreStatusService>().RequireHost("*:12101");
            }
            if (state.IsRunning("drafting"))
            {
                RestApi.MapDrafting(app, state);
                app.MapGrpcService<DraftingStatusService>().RequireHost("*:12100");
            }
            if (state.IsRunning("alertExport"))
            {
                RestApi.MapAlertExport(app, state);
                app.MapGrpcService<AlertExportStatusService>().RequireHost("*:12102");
            }
            if (state.IsRunning("coordinator"))
            {
                app.MapGrpcService<CoordinatorServiceImpl>().RequireHost("*:12103");
                app.MapGrpcService<ReceiverServiceImpl>().RequireHost("*:12103");
                app.MapGrpcService<RouterServiceImpl>().RequireHost("*:12103");
                app.MapGrpcService<SensorServiceImpl>().RequireHost("*:12103");
                app.MapGrpcService<UptimeServiceImpl>().RequireHost("*:12103");
                app.MapGrpcService<SegmentedNetworkServiceImpl>().RequireHost("*:12103");
            }
            if (state.IsRunning("cowData"))
            {
                app.MapGrpcService<CowDataServiceImpl>().RequireHost("*:12104");
            }

            await app.StartAsync();
            return app;
        }
    }
}
