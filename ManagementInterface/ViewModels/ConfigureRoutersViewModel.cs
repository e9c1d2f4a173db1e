/*
 * Lists the receivers a gRPC receiver service reports and lets the user ask a router service to
 * configure one of them. A reload fetches the whole list and replaces the collection's contents.
 * Configuring sends the receiver's IEEE address, records the outcome, then reloads. One busy flag
 * covers both commands.
 */
using System;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using CoordinatorService.Grpc;
using DynamicData;
using Google.Protobuf.WellKnownTypes;
using Microsoft.Extensions.Logging;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;

namespace ManagementInterface.ViewModels;

public class ConfigureRoutersViewModel : ReactiveObject, IConfigureRoutersViewModel
{
    private readonly RouterService.RouterServiceClient _routerServiceClient;
    private readonly ReceiverService.ReceiverServiceClient _receiverServiceClient;

    public ConfigureRoutersViewModel(IScreen hostScreen, ReceiverService.ReceiverServiceClient receiverServiceClient,
        RouterService.RouterServiceClient routerServiceClient, ILogger<ConfigureRoutersViewModel> logger)
    {
        Activator = new ViewModelActivator();
        Receivers = new ObservableCollection<ReceiverInfo>();
        HostScreen = hostScreen;
        _receiverServiceClient = receiverServiceClient;
        _routerServiceClient = routerServiceClient;
        ReloadDevicesCommand = ReactiveCommand.CreateFromTask(DoReloadDevices);
        ConfigureRouterCommand = ReactiveCommand.CreateFromTask<ReceiverInfo>(DoConfigureRouter);
        // A call to an unreachable service is logged; without a subscriber it would go to
        // ReactiveUI's default handler and end the program.
        ReloadDevicesCommand.ThrownExceptions.Subscribe(
            ex => logger.LogError(ex, $"Error during execution of {nameof(ReloadDevicesCommand)}"));
        ConfigureRouterCommand.ThrownExceptions.Subscribe(
            ex => logger.LogError(ex, $"Error during execution of {nameof(ConfigureRouterCommand)}"));
        // True while either command runs; for example, reload idle and configure running gives
        // false|true, which is true.
        this.WhenAnyObservable(x => x.ReloadDevicesCommand.IsExecuting, x => x.ConfigureRouterCommand.IsExecuting, (a, b) => a|b)
            .ToPropertyEx(this, x => x.AnyCommandExecuting);
        this.WhenActivated(d =>
        {
            // The list reloads on every activation, and the subscription is disposed when the
            // screen deactivates. A failure is logged above.
            d.Add(ReloadDevicesCommand.Execute().Subscribe(_ => { }, _ => { }));
        });
    }

    public ViewModelActivator Activator { get; }

    public bool AnyCommandExecuting { [ObservableAsProperty] get; }

    [Reactive]
    public bool ConfigurationHasErrored { get; set; }

    public ReactiveCommand<ReceiverInfo, Unit> ConfigureRouterCommand { get; }

    [Reactive]
    public ulong ErroredReceiverIeeeAddress { get; set; }

    public IScreen HostScreen { get; }

    public ObservableCollection<ReceiverInfo> Receivers { get; }

    public ReactiveCommand<Unit, Unit> ReloadDevicesCommand { get; }

    public string UrlPathSegment => "Config Coordinator";

    private async Task DoConfigureRouter(ReceiverInfo receiver)
    {
        var response = await _routerServiceClient.ConfigureRouterAsync(new ConfigureRouterRequest()
        {
            IeeeAddress = receiver.IeeeAddress,
        });
        // If ConfigureRouterAsync throws, these properties are not set and the reload is skipped.
        ConfigurationHasErrored = !response.Success;
        // Set on success too, so it always holds the last receiver tried; it marks a failure only
        // together with ConfigurationHasErrored.
        ErroredReceiverIeeeAddress = receiver.IeeeAddress;
        // ConfigureAwait(true) resumes on the captured context, so the collection changes in the
        // reload happen there too.
        await DoReloadDevices().ConfigureAwait(true);
    }

    private async Task DoReloadDevices()
    {
        var configurationResult = await _receiverServiceClient.GetAttachedReceiversAsync(new Empty());
        // Clearing waits until the response arrives, so a failed call leaves the previous list in
        // place. Clear followed by AddRange replaces every entry rather than merging.
        Receivers.Clear();
        Receivers.AddRange(configurationResult.Receivers);
    }
}
