using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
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

        /// <summary>
        /// True once started, false on close; replays the latest value.
        /// </summary>
        public IObservable<bool> Connected { get; }

        public ReactiveCommand<Unit, Unit> StartCommand { get; }

        public ReactiveCommand<Unit, Unit> StopCommand { get; }

        private readonly HubConnection _connection;

        /// <summary>
        /// Set by StopCommand and cleared by StartCommand; while set, nothing restarts the connection.
        /// </summary>
        private bool _stopped;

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
            var connectedSubject = new ReplaySubject<bool>(1);
            Connected = connectedSubject.AsObservable();

            // After a close that StopCommand did not cause, waits 0 to 4 whole seconds and restarts;
            // a failed restart is logged and retried by the 10 second check below.
            _connection.Closed += async (error) =>
            {
                connectedSubject.OnNext(false);
                await System.Threading.Tasks.Task.Delay(new Random().Next(0, 5) * 1000);
                if (!_stopped)
                    await StartCommand.Execute();
            };

            var tickReceivedSubject = new Subject<Tick>();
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

            StartCommand = ReactiveCommand.CreateFromTask(() => { _stopped = false; return _connection.StartAsync(); });
            StopCommand = ReactiveCommand.CreateFromTask(() => { _stopped = true; return _connection.StopAsync(); });
            StartCommand.ThrownExceptions
                .Subscribe(ex => { logger.LogError(ex, "Error during execution of StartCommand"); });
            StartCommand.Subscribe(_ => connectedSubject.OnNext(true));

            // Starts at once and every 10 seconds while disconnected and not stopped.
            (Observable
                    .Merge(
                        Observable.Return(Unit.Default),
                        Observable.Interval(TimeSpan.FromSeconds(10)).Select(_ => Unit.Default))
                    .ObserveOn(RxApp.MainThreadScheduler))
                .Where(b => !_stopped && _connection.State == HubConnectionState.Disconnected)
                .InvokeCommand(StartCommand);
        }
    }
}
