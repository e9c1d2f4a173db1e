using System;
using System.Reactive;
using System.Reactive.Linq;
using DraftingService.Shared.TickService.Models;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using ReactiveUI;

namespace ManagementInterface.Services
{
    /// <summary>
    /// Holds one SignalR connection to the local uptime hub and starts it as soon as the service is
    /// constructed.
    /// </summary>
    public class TickHubClientService
    {
        public IObservable<Tick> TickReceived { get; }

        public ReactiveCommand<Unit, Unit> StartCommand { get; }

        public ReactiveCommand<Unit, Unit> StopCommand { get; }

        private readonly HubConnection _connection;

        public TickHubClientService(ILogger<TickHubClientService> logger, Utils.ProxyLoggerProvider loggerProvider)
        {
            _connection = new HubConnectionBuilder()
                .ConfigureLogging(builder =>
                {
                    builder.AddProvider(loggerProvider);
                    builder.SetMinimumLevel(LogLevel.Debug);
                })
                .WithUrl("http://localhost:12000/hubs/uptime")
                .AddNewtonsoftJsonProtocol()
                .Build();
            // After any close, including one caused by StopCommand, waits 0 to 4 whole seconds and
            // restarts; a failed restart is not retried here.
            _connection.Closed += async (error) =>
            {
                await System.Threading.Tasks.Task.Delay(new Random().Next(0, 5) * 1000);
                await _connection.StartAsync();
            };

            var tickReceivedSubject = new System.Reactive.Subjects.Subject<Tick>();
            TickReceived = tickReceivedSubject.AsObservable();

            // Both handlers for "Tick" receive every message, so logging stays separate from
            // publishing.
            _connection.On<Tick>("Tick", (s) =>
            {
                logger.LogDebug($"Recevied 'Tick' with payload: Uptime={s.Uptime}");
            });

            // Subscribers see only ticks that arrive after they subscribe; the subject replays
            // nothing.
            _connection.On<Tick>("Tick", tickReceivedSubject.OnNext);

            StartCommand = ReactiveCommand.CreateFromTask(_connection.StartAsync);
            StopCommand = ReactiveCommand.CreateFromTask(_connection.StopAsync);

            // Subscribing is what runs the command; without it the connection would never start.
            StartCommand.Execute().Subscribe();
        }
    }
}
