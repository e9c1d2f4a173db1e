/*
 * Backs a settings screen for two separate concerns: the segment number of a segmented network,
 * read and written through a gRPC client, and proxy settings held by a proxy settings service. The
 * reload, set-segment and reload-account commands are enabled by the detector's Detected stream,
 * and both set-segment and reload-account trigger a reload when they complete. On activation a
 * reload runs and the proxy fields are filled from the service. Edits are then throttled and
 * compared with the last loaded values to drive ProxyChanged, IsSegmentNetworkChanged and
 * IsEverythingSaved.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using CoordinatorService.Grpc;
using DynamicData;
using Google.Protobuf.WellKnownTypes;
using ManagementInterface.Services;
using BradaRio.Shared.Api;
using Microsoft.Extensions.Logging;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;

namespace ManagementInterface.ViewModels
{
  public class SettingsViewModel : ReactiveObject, ISettingsViewModel
  {
    private readonly SegmentedNetworkService.SegmentedNetworkServiceClient _segmentedNetworkServiceClient;
    private readonly IProxySettingsService _proxySettingsService;
    private readonly CoordinatorServiceDetector _coordinatorServiceDetector;

#nullable enable
    #region Properties for observation

    [Reactive] public bool? IsEverythingSaved { get; set; }

    [Reactive] public string? ProxySettingsHost { get; set; }

    [Reactive] public string? ProxySettingsPortString { get; set; }

    [Reactive] public bool ProxyIsActive { get; set; }

    /// <summary>
    /// Not reactive; it becomes true only in ReloadProxySettings, and until then SettingsUpdated
    /// returns at once.
    /// </summary>
    public bool ProxyIsInitialised { get; private set; }

    [Reactive] public bool ProxyChanged { get; set; }

    [Reactive] public bool ProxySaveMessageDisabled { get; set; }

    [Reactive] public string? ProxySaveButtonMessage { get; set; }

    [Reactive] public bool IsSegmentNetworkChanged { get; set; }

    #endregion

    private readonly Subject<Unit> _reloadedObservable = new();

    public ViewModelActivator Activator { get; private set; } = new ViewModelActivator();

    public ObservableCollection<ISettingsViewModel.SegmentNumberEntry> SegmentNumbers { get; } = new();

    public SettingsViewModel(
      IScreen screen,
      ILogger<SettingsViewModel> logger,
      SegmentedNetworkService.SegmentedNetworkServiceClient segmentedNetworkServiceClient,
      IProxySettingsService proxySettingsService,
      CoordinatorServiceDetector coordinatorServiceDetector)
    {
      HostScreen = screen;

      _segmentedNetworkServiceClient = segmentedNetworkServiceClient;
      _proxySettingsService = proxySettingsService;
      _coordinatorServiceDetector = coordinatorServiceDetector;

      // CanExecute follows Detected and is moved to the main thread, so bound controls see enable
      // changes on the UI thread.
      ReloadCommand = ReactiveCommand.CreateFromTask(DoReload, _coordinatorServiceDetector.Detected.ObserveOn(RxApp.MainThreadScheduler));
      // If the status call throws, DoReload stops before clearing SegmentNumbers, so the previous
      // list stays.
      ReloadCommand.ThrownExceptions.Subscribe(ex =>
      {
        logger.LogError(ex, "Error during execution of ReloadCommand");
      });

      // The Select is true only when a segment is selected and it is not the current one; a null
      // selection gives null == false, which is false. CombineLatest yields nothing until both
      // sources have emitted. The int argument itself is not checked against the selection.
      SetSegmentNumberCommand = ReactiveCommand.CreateFromTask<int>(
        DoSetSegmentedNetwork,
        this.WhenAnyValue(x => x.SelectedSegmentNumber)
          .Select(s => s?.IsCurrent == false)
          .CombineLatest(
            _coordinatorServiceDetector.Detected.ObserveOn(RxApp.MainThreadScheduler),
            (a, b) => a & b));
      // A segment another installation holds is refused by the service; without a subscriber the
      // refusal would go to ReactiveUI's default handler and end the program.
      SetSegmentNumberCommand.ThrownExceptions.Subscribe(ex =>
      {
        logger.LogError(ex, "Error during execution of SetSegmentNumberCommand");
      });
      // Each successful set is followed by a reload, which refreshes IsCurrent and SegmentNumber;
      // a failed set produces no result, so no reload follows.
      SetSegmentNumberCommand.InvokeCommand(ReloadCommand);

      ReloadAccountSettingsCommand = ReactiveCommand.CreateFromTask(
        execute: DoReloadAccountSettings,
        canExecute: _coordinatorServiceDetector.Detected.ObserveOn(RxApp.MainThreadScheduler));

      ReloadAccountSettingsCommand.ThrownExceptions.Subscribe(ex =>
      {
        logger.LogError(ex, "Error during execution of ReloadAccountSettingsCommand");
      });

      ReloadAccountSettingsCommand.InvokeCommand(ReloadCommand);

      // Both flags start false until the first reload or comparison sets them.
      IsEverythingSaved = false;
      IsSegmentNetworkChanged = false;

      // Saving is possible only while ProxyChanged is true, which SettingsUpdated sets only for a
      // parseable port that differs from, or has no, stored settings.
      SetProxySettingsCommand = ReactiveCommand.CreateFromTask(DoSetProxySettings, this.WhenAnyValue(x => x.ProxyChanged));
      SetProxySettingsCommand.ThrownExceptions.Subscribe(ex =>
      {
        logger.LogError(ex, "Error during execution of SetProxySettingsCommand");
      });

      this.WhenActivated(d =>
      {
        // The empty error handler keeps a failed reload from throwing here, while ThrownExceptions
        // still logs it; adding it to d disposes it on deactivation.
        d.Add(ReloadCommand!.Execute().Subscribe(_ => { }, _ => { }));
        ProxySettings = _proxySettingsService.CurrentProxySettings;
        // Resets the save state on each activation until the throttled comparison runs again.
        ProxyChanged = false;
        
        // Emits on every change event and, once that handler is attached, the current proxy
        // settings if they are already present, so the form fills whether the settings arrive
        // before, during or after activation.
        d.Add(
          Observable.FromEventPattern(
              handler => _proxySettingsService.OnCurrentProxySettingsChanged += handler,
              handler => _proxySettingsService.OnCurrentProxySettingsChanged -= handler)
            .Select(_ => _proxySettingsService.CurrentProxySettings)
            .Merge(Observable.Defer(() => Observable.Return(_proxySettingsService.CurrentProxySettings)).Where(p => p != null))
            .ObserveOn(RxApp.MainThreadScheduler)
            .Subscribe(_ => { ReloadProxySettings(); }));
        
        // WhenAnyValue emits at subscription, so one pass runs about 300 ms after activation.
        // Typing "8080" quickly gives a single pass 300 ms after the last key. The timer fires off
        // the UI thread, hence the ObserveOn. SettingsUpdated runs in Select upstream of
        // SkipUntil, so it runs on every pass. Only the final assignment of
        // IsSegmentNetworkChanged = true waits until _reloadedObservable has emitted.
        d.Add(
          Observable.Merge(
              this.WhenAnyValue(x => x.SelectedSegmentNumber).Select(_ => Unit.Default),
              this.WhenAnyValue(x => x.ProxySettingsHost).Select(_ => Unit.Default),
              this.WhenAnyValue(x => x.ProxySettingsPortString).Select(_ => Unit.Default),
              this.WhenAnyValue(x => x.ProxyIsActive).Select(_ => Unit.Default))
            .Throttle(TimeSpan.FromMilliseconds(300))
            .ObserveOn(RxApp.MainThreadScheduler)
            .Select(_ =>
            {
              SettingsUpdated();
              return true;
            })
            .SkipUntil(_reloadedObservable)
            .Subscribe(_ => { IsSegmentNetworkChanged = true; })
            .DisposeWith(d));
      });
    }

    /// <summary>
    /// Copies the service's settings into the form fields; for example, port 8080 becomes "8080".
    /// Each assignment triggers the throttled comparison, which then sees no difference.
    /// </summary>
    private void ReloadProxySettings()
    {
      ProxySettings = _proxySettingsService.CurrentProxySettings;
      ProxySettingsHost = ProxySettings.Host;
      ProxySettingsPortString = ProxySettings.Port.ToString();
      ProxyIsActive = ProxySettings.IsActive;
      ProxyIsInitialised = true;
    }

    public string UrlPathSegment { get; } = "Settings";
    public IScreen HostScreen { get; }

    [Reactive] public bool IsSegmentedNetwork { get; private set; }

    public ReactiveCommand<int, Unit> SetSegmentNumberCommand { get; }

    public ReactiveCommand<Unit, Unit> ReloadCommand { get; }

    public ReactiveCommand<Unit, Unit> ReloadAccountSettingsCommand { get; }
    public ReactiveCommand<Unit, Unit> SetProxySettingsCommand { get; }

    /// <summary>
    /// Sends the command argument, not SelectedSegmentNumber.
    /// </summary>
    private async Task DoSetSegmentedNetwork(int x)
    {
      await _segmentedNetworkServiceClient.SetSegmentedNumberAsync(new SetSegmentedNumberRequest()
      {
        SegmentNumber = x
      });
    }

    [Reactive] public ISettingsViewModel.SegmentNumberEntry? SelectedSegmentNumber { get; set; }
    /// <summary>
    /// The baseline set by the last reload; SettingsUpdated compares it with SelectedSegmentNumber
    /// to tell whether the selection changed.
    /// </summary>
    [Reactive] private ISettingsViewModel.SegmentNumberEntry? SegmentNumber { get; set; }

    [Reactive] public IProxySettingsService.ProxySettings? ProxySettings { get; set; }

    private void SettingsUpdated()
    {
      if (!ProxyIsInitialised)
      {
        return;
      }

      IsSegmentNetworkChanged = SegmentNumber != SelectedSegmentNumber;

      try
      {
        // Throws for null, empty, non-numeric or out-of-range text, for example "70000" exceeds
        // 65535. The catch then disables saving and shows the invalid-port message.
        ushort newPort = ushort.Parse(ProxySettingsPortString);
        // True when nothing was loaded or any of active flag, host or port differs from the loaded
        // settings.
        ProxyChanged = ProxySettings == null
                       || (ProxySettings.IsActive != ProxyIsActive
                           || !ProxySettings.Host.Equals(ProxySettingsHost)
                           || !ProxySettings.Port.Equals(newPort));
        ProxySaveMessageDisabled = true;
        ProxySaveButtonMessage = "";
      }
      catch (Exception)
      {
        ProxyChanged = false;
        ProxySaveMessageDisabled = false;
        ProxySaveButtonMessage =
          $"{Messages.InvalidValueFor} '{Messages.Port}'";
      }

      determineIfEverythingSaved();
    }

    private void determineIfEverythingSaved()
    {
      // Requires all three conditions, so an invalid port keeps this false even when nothing
      // differs.
      if (ProxyChanged == false && IsSegmentNetworkChanged == false && ProxySaveMessageDisabled == true)
      {
        IsEverythingSaved = true;
      }
      else
      {
        IsEverythingSaved = false;
      }
    }

    private async Task DoSetProxySettings()
    {
      // With an empty port nothing is stored, but the saved flag is still recomputed.
      if (!string.IsNullOrEmpty(ProxySettingsPortString))
      {
        // A new settings object is passed to the service, so the service's current settings stay
        // as they were when the port does not parse or storing fails.
        var proxySettings = new IProxySettingsService.ProxySettings();
        proxySettings.IsActive = ProxyIsActive;
        proxySettings.Host = ProxySettingsHost;
        proxySettings.Port = ushort.Parse(ProxySettingsPortString);
        
        // Resumes on the captured context, so the following reactive property assignments run
        // where the command was invoked.
        await _proxySettingsService.SetProxySettings(proxySettings).ConfigureAwait(true);
        
        // Updated only after storing succeeds, so a failed store or parse leaves ProxyChanged true
        // and the save command available.
        ProxySettings = proxySettings;
        ProxyChanged = false;
      }

      determineIfEverythingSaved();
    }

    private async Task DoReload()
    {
      var status = await _segmentedNetworkServiceClient.GetSegmentedNetworkStatusAsync(new Empty());

      IsSegmentedNetwork = status.IsSegmentedNetwork;

      SegmentNumbers.Clear();
      // Builds entries 1 to 10. With registered numbers {2, 5} and current segment 5, entry 2 is
      // in use, entry 5 is current and not in use, and the rest are free.
      if (IsSegmentedNetwork)
      {
        SegmentNumbers.AddRange(
          Enumerable.Range(start: 1, count: 10)
            .Select(
              i => new ISettingsViewModel.SegmentNumberEntry()
              {
                IsInUse = (status.RegisteredSegmentNumbers.Contains(i) && i != status.CurrentSegment),
                IsCurrent = i == status.CurrentSegment,
                SegmentNumber = i
              }));
      }

      // Null when the network is not segmented or the current segment is outside 1 to 10; copying
      // it into SegmentNumber makes the next comparison report no segment change.
      SelectedSegmentNumber = SegmentNumbers.FirstOrDefault(x => x.IsCurrent);
      SegmentNumber = SelectedSegmentNumber;
      determineIfEverythingSaved();
    }

    private async Task DoReloadAccountSettings()
    {
      await _segmentedNetworkServiceClient.ReloadAccountSettingsAsync(new Empty());
    }
#nullable disable
  }
}
