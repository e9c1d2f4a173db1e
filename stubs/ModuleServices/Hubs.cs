// Stand-in for the core service's SignalR hubs: login changes (/hubs/auth) and the uptime tick (/hubs/uptime).
using System;
using System.Threading;
using System.Threading.Tasks;
using DraftingService.Shared.TickService.Models;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Hosting;

namespace ModuleServices
{
    /// <summary>
    /// Sends "AuthenticationChanged" (no arguments) after each login change; see RestApi.
    /// </summary>
    public class AuthHub : Hub
    {
    }

    public class UptimeHub : Hub
    {
    }

    /// <summary>
    /// Sends "Tick" with the uptime to every client of /hubs/uptime every two seconds.
    /// </summary>
    public class TickService(ModuleState state, IHubContext<UptimeHub> hub) : BackgroundService
    {
        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            using var timer = new PeriodicTimer(TimeSpan.FromSeconds(2));
            while (await timer.WaitForNextTickAsync(stoppingToken))
            {
                await hub.Clients.All.SendAsync("Tick", new Tick { Uptime = state.Uptime }, stoppingToken);
            }
        }
    }
}
