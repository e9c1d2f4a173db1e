/*
 * View model for a routed screen that lists the receivers reported by a receiver gRPC service and
 * asks a coordinator gRPC service to configure a chosen one. Two reactive commands wrap the async
 * calls. Configuring records the outcome and then reloads the list, so Receivers shows the
 * service's state after the change. The list also loads on each activation, errors from either
 * command are logged, and AnyCommandExecuting is true while either command runs.
 */
using System;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Threading.Tasks;
using CoordinatorService.Grpc;
using DynamicData;
using Google.Protobuf.WellKnownTypes;
using Microsoft.Extensions.Logging;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace ManagementInterface.ViewModels
{
    public class ConfigureCoordinatorsViewModel : ReactiveObject, IConfigureCoordinatorsViewModel
    {
        private readonly CoordinatorService.Grpc.CoordinatorService.CoordinatorServiceClient
            _coordinatorServiceClient;

        private readonly ReceiverService.ReceiverServiceClient _receiverServiceClient;

        public ConfigureCoordinatorsViewModel(
            IScreen hostScreen, ReceiverService.ReceiverServiceClient receiverServiceClient,
            CoordinatorService.Grpc.CoordinatorService.CoordinatorServiceClient coordinatorServiceClient,
            ILogger<ConfigureCoordinatorsViewModel> logger)
        {
            Activator = new ViewModelActivator();
            Receivers = new ObservableCollection<ReceiverInfo>();
            HostScreen = hostScreen;
            _receiverServiceClient = receiverServiceClient;
            _coordinatorServiceClient = coordinatorServiceClient;

            ReloadDevicesCommand = ReactiveCommand.CreateFromTask(DoReloadDevices);
            ConfigureCoordinatorCommand = ReactiveCommand.CreateFromTask<ReceiverInfo>(DoConfigureCoordinator);
            // A call to an unreachable service is logged; without a subscriber it would go to
            // ReactiveUI's default handler and end the program.
            ReloadDevicesCommand.ThrownExceptions.Subscribe(
                ex => logger.LogError(ex, $"Error during execution of {nameof(ReloadDevicesCommand)}"));
            ConfigureCoordinatorCommand.ThrownExceptions.Subscribe(
                ex => logger.LogError(ex, $"Error during execution of {nameof(ConfigureCoordinatorCommand)}"));

            // Combines both IsExecuting streams with a boolean OR: for example, reload false and
            // configure true gives true.
            this.WhenAnyObservable(x => x.ReloadDevicesCommand.IsExecuting,
                    x => x.ConfigureCoordinatorCommand.IsExecuting, (a, b) => a | b).ToPropertyEx(this,
                    x => x.AnyCommandExecuting);

            // Loads the list each time the view activates; disposing the subscription on
            // deactivation stops any pending result from being observed. A failure is logged above.
            this.WhenActivated(d => { d.Add(ReloadDevicesCommand.Execute().Subscribe(_ => { }, _ => { })); });
        }

        [Reactive]
        public bool ConfigurationHasErrored { get; set; }

        public ReactiveCommand<ReceiverInfo, Unit> ConfigureCoordinatorCommand { get; }

        /// <summary>
        /// Holds the address of the last receiver sent for configuration, whether or not it failed,
        /// so read it together with ConfigurationHasErrored.
        /// </summary>
        [Reactive]
        public ulong ErroredReceiverIeeeAddress { get; set; }

        public IScreen HostScreen { get; }

        public ObservableCollection<ReceiverInfo> Receivers { get; }
        public ReactiveCommand<Unit, Unit> ReloadDevicesCommand { get; }

        public string UrlPathSegment => "Config Coordinator";

        [ObservableAsProperty]
        public bool AnyCommandExecuting { get; }

        public ViewModelActivator Activator { get; }

        /// <summary>
        /// If the call throws, neither property is updated and the list is not reloaded; the
        /// exception goes to ThrownExceptions.
        /// </summary>
        private async Task DoConfigureCoordinator(ReceiverInfo receiver)
        {
            var response = await _coordinatorServiceClient.ConfigureCoordinatorAsync(
                new ConfigureCoordinatorRequest
                {
                    IeeeAddress = receiver.IeeeAddress
                });
            ConfigurationHasErrored = !response.Success;
            ErroredReceiverIeeeAddress = receiver.IeeeAddress;

            // Reuses the reload routine directly rather than running ReloadDevicesCommand, so only
            // this command's IsExecuting covers the reload.
            await DoReloadDevices().ConfigureAwait(true);
        }

        private async Task DoReloadDevices()
        {
            var response = await _receiverServiceClient.GetAttachedReceiversAsync(new Empty());
            // Updates the existing collection in place rather than replacing it, so bindings to
            // Receivers stay attached. Because this runs after the await, a failed call leaves the
            // old list intact.
            Receivers.Clear();
            Receivers.AddRange(response.Receivers);
        }
    }
}
