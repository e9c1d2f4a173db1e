/*
 * Keeps a SignalR connection to a local auth hub open and republishes its events as observables.
 * The constructor builds the connection, sends its logs through the given provider at Debug level,
 * and forwards each "AuthenticationChanged" hub message to AuthenticationChanged. StartCommand
 * starts the connection; each successful start emits on Connected, and failures are logged. A
 * timer fires at once and then every ten seconds on the main-thread scheduler, and runs
 * StartCommand whenever the connection is disconnected, so a dropped connection is retried.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using ManagementInterface.Utils;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using ReactiveUI;

namespace ManagementInterface.Services
{
    public class AuthHubClientService : IAuthHubClientService
    {
        private readonly HubConnection _connection;

        public IObservable<Unit> AuthenticationChanged { get; }
        public IObservable<Unit> Connected { get; }
        public ReactiveCommand<Unit, Unit> StartCommand { get; }

        public AuthHubClientService(ILogger<AuthHubClientService> logger, ProxyLoggerProvider loggerProvider)
        {
            _connection = new HubConnectionBuilder()
                .ConfigureLogging(builder =>
                {
                    builder.AddProvider(loggerProvider);
                    builder.SetMinimumLevel(LogLevel.Debug);
                })
                .WithUrl("http://localhost:12000/hubs/auth")
                .AddNewtonsoftJsonProtocol()
                .Build();

            var authenticationChangeSubject = new Subject<Unit>();
            AuthenticationChanged = authenticationChangeSubject.AsObservable();

            var connectedSubject = new Subject<Unit>();
            Connected = connectedSubject.AsObservable();

            _connection.On("AuthenticationChanged", () =>
            {
                logger.LogDebug("Recevied 'AuthenticationChanged'");
                authenticationChangeSubject.OnNext(Unit.Default);
            });

            StartCommand = ReactiveCommand.CreateFromTask(_connection.StartAsync);
            // ReactiveUI sends command exceptions to its default handler when nothing subscribes
            // here, so this subscription keeps a failed start from escaping and lets the next
            // timer tick retry.
            StartCommand.ThrownExceptions
                .Subscribe(ex => { logger.LogError(ex, "Error during execution of StartCommand"); });

            // A command only yields results when it completes without error, so Connected fires
            // once per successful start, including each later reconnect made by the timer.
            StartCommand.Subscribe(_ => connectedSubject.OnNext(Unit.Default));

            (Observable
                    .Merge(
                        Observable.Return(Unit.Default),
                        Observable.Interval(TimeSpan.FromSeconds(10)).Select(_ => Unit.Default))
                    .ObserveOn(RxApp.MainThreadScheduler))
                .Where(b => _connection.State == HubConnectionState.Disconnected)
                .InvokeCommand(StartCommand);
        }
    }
}
