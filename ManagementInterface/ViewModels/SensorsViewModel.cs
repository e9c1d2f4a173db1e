/*
 * Drives the sensor-joining screen: it polls gRPC services every five seconds to decide whether a
 * joining session may start and why not, streams join events from the server while a session runs,
 * and keeps an ordered list of device rows built from them. Stream items are pushed into a subject
 * on a pool thread and handled on the UI thread, where they create or update rows in
 * JoinedDevices. JoinedDevices feeds VisibleDevices through a filter, and a composite collection
 * shows the hint messages ahead of those rows. Deactivating the view stops any running session,
 * and stopping it may open a popup listing failed sensors.
 */
using CoordinatorService.Grpc;
using DynamicData;
using DynamicData.Binding;
using Google.Protobuf.WellKnownTypes;
using Grpc.Core;
using ManagementInterface.View;
using Microsoft.Extensions.Logging;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Data;

namespace ManagementInterface.ViewModels
{
    /// <summary>
    /// Every subscription made in WhenActivated is tied to the activation, so polling and the
    /// derived properties only run while the view is active.
    /// </summary>
    public class SensorsViewModel : ReactiveObject, ISensorsViewModel
    {
        private readonly SensorService.SensorServiceClient _sensorServiceClient;
        private readonly CoordinatorService.Grpc.CoordinatorService.CoordinatorServiceClient _coordinatorServiceClient;
        private readonly SegmentedNetworkService.SegmentedNetworkServiceClient _segmentedNetworkServiceClient;
        private readonly ILogger _log;

        /// <summary>
        /// Emits the address of a sensor reported with a hardware defect that had no row yet; rows
        /// that already exist never trigger it.
        /// </summary>
        private readonly Subject<ulong> _showHardwareDefectPopupSubject = new Subject<ulong>();
        /// <summary>
        /// Non-null only while a session is live; StartJoiningSession and StopJoiningSession use it
        /// as the marker for that, and the stream's cleanup compares against it.
        /// </summary>
        private CancellationTokenSource _joiningSessionCts;

        public SensorsViewModel(IScreen hostScreen,
                                SensorService.SensorServiceClient sensorServiceClient,
                                CoordinatorService.Grpc.CoordinatorService.CoordinatorServiceClient coordinatorServiceClient,
                                SegmentedNetworkService.SegmentedNetworkServiceClient segmentedNetworkServiceClient,
                                ILogger<SensorsViewModel> log)
        {
            HostScreen = hostScreen;
            _sensorServiceClient = sensorServiceClient;
            _coordinatorServiceClient = coordinatorServiceClient;
            _segmentedNetworkServiceClient = segmentedNetworkServiceClient;
            _log = log;

            // The start command is enabled only while the last polled value in the replay subject
            // is true.
            StartJoiningSessionCommand = ReactiveCommand.Create(StartJoiningSession, _canRunJoiningSessionSubject);
            StopJoiningSessionCommand = ReactiveCommand.Create(StopJoiningSession);

            // The filter hides rows that have only DeviceInfo. Rows are moved by removal and
            // re-adding, so the predicate runs again on each move, and a row appears once it gains
            // a JoinResult.
            JoinedDevices
                .ToObservableChangeSet()
                .Filter(x => x.JoinResult != null)
                .ObserveOn(RxApp.MainThreadScheduler)
                .Bind(VisibleDevices, 25)
                .Subscribe();

            // The hint messages come first in the combined list, then the visible device rows.
            SensorListItems.Add(new CollectionContainer { Collection = Messages });
            SensorListItems.Add(new CollectionContainer { Collection = VisibleDevices });

            this.WhenActivated(d =>
            {
                // This handler and the next rebuild Messages whenever either flag changes. The
                // hint is shown only when a session can start and none is running; each handler
                // reads the other flag from the property.
                d(this.WhenAnyValue(x => x.CanRunJoiningSession)
                    .Subscribe(CanRunJoiningSession =>
                    {
                        Messages.Clear();
                        if (CanRunJoiningSession && !JoiningSessionIsRunning)
                        {
                            Messages.Add(new SensorListMessageViewModel{Message= ManagementInterface.Messages.ClickStartToBeginActivatingSensors });
                        }
                    }));
                d(this.WhenAnyValue(x => x.JoiningSessionIsRunning)
                    .Subscribe(JoiningSessionIsRunning =>
                    {
                        Messages.Clear();
                        if (CanRunJoiningSession && !JoiningSessionIsRunning)
                        {
                            Messages.Add(new SensorListMessageViewModel{Message= ManagementInterface.Messages.ClickStartToBeginActivatingSensors });
                        }
                    }));

                // These bindings feed the Fody-generated read-only properties; the replay subjects
                // hand each new activation the latest value at once.
                d(_joiningSessionIsRunningSubject.ObserveOn(RxApp.MainThreadScheduler).ToPropertyEx(this, x => x.JoiningSessionIsRunning));
                d(_canRunJoiningSessionSubject.ObserveOn(RxApp.MainThreadScheduler).ToPropertyEx(this, x => x.CanRunJoiningSession));
                d(_joinSessionInfoSubject.ObserveOn(RxApp.MainThreadScheduler).Subscribe(HandleJoinSessionInfo));
                // Leaving the view ends any running session, so its stream does not keep running
                // in the background.
                d(Disposable.Create(() => StopJoiningSession()));

                // The timer fires at once and then every five seconds. It is subscribed twice
                // below, so each poller gets its own timer.
                var statusChecker = Observable.Timer(TimeSpan.Zero,TimeSpan.FromSeconds(5));

                // If the network is segmented and the current segment is not 1, the result is
                // false whatever the server says. Otherwise it is the server's
                // JoiningSessionCanStart. Example: segmented on segment 2 gives false; not
                // segmented and the server allows it gives true. Any RPC failure also gives false.
                d(statusChecker
                    .SelectMany(async _ =>
                    {
                        try
                        {
                            var segStatus = await _segmentedNetworkServiceClient.GetSegmentedNetworkStatusAsync(new Empty());
                            var status = await _sensorServiceClient.CanStartJoiningSessionAsync(new Empty());
                            return segStatus.IsSegmentedNetwork && segStatus.CurrentSegment != 1 ? false : 
                                status.JoiningSessionCanStart;
                        }
                        catch
                        {
                            return false;
                        }
                    })
                    .ObserveOn(RxApp.MainThreadScheduler)
                               .Subscribe(b => _canRunJoiningSessionSubject.OnNext(b)));

                // Yields a pair of "is this the active segment" and coordinator status. An
                // inactive segment maps to the segmented-network text; otherwise each known status
                // maps to its localized text and any other value to an empty string.
                d(statusChecker
                    .SelectMany(async  _ =>
                    {
                        try
                        {
                            var segStatus = await _segmentedNetworkServiceClient.GetSegmentedNetworkStatusAsync(new Empty());
                            var isActiveSegment = !segStatus.IsSegmentedNetwork || segStatus.CurrentSegment == 1;
                            var coordinatorStatus = await _coordinatorServiceClient.CoordinatorStatusAsync(new Empty());
                            return (isActiveSegment, coordinatorStatus.Status);
                        }
                        catch
                        {
                            // A failed call counts as active segment with Unknown status, so the
                            // reason reads as unknown rather than as the segmented-network text.
                            return (true, CoordinatorStatusResponse.Types.CoordinatorStatus.Unknown);
                        }
                    }).Select(status => 
                        status.Item1 ? status.Item2 switch
                        {
                            CoordinatorStatusResponse.Types.CoordinatorStatus.Unknown => ManagementInterface.Messages.SensorsViewModel_Unknown,
                            CoordinatorStatusResponse.Types.CoordinatorStatus.Stopped => ManagementInterface.Messages.SensorsViewModel_Stopped,
                            CoordinatorStatusResponse.Types.CoordinatorStatus.Running => ManagementInterface.Messages.SensorsViewModel_Running,
                            CoordinatorStatusResponse.Types.CoordinatorStatus.Waitforsync => ManagementInterface.Messages.SensorsViewModel_WaitForSync,
                            CoordinatorStatusResponse.Types.CoordinatorStatus.Notconfigured => ManagementInterface.Messages.SensorsViewModel_NotConfigured,
                            CoordinatorStatusResponse.Types.CoordinatorStatus.Configuring => ManagementInterface.Messages.SensorsViewModel_Configuring,
                            CoordinatorStatusResponse.Types.CoordinatorStatus.Failure => ManagementInterface.Messages.SensorsViewModel_Failure,
                            CoordinatorStatusResponse.Types.CoordinatorStatus.Firmwareupdate => ManagementInterface.Messages.SensorsViewModel_FirmwareUpdate,
                            CoordinatorStatusResponse.Types.CoordinatorStatus.Notattached => ManagementInterface.Messages.SensorsViewModel_NotAttached,
                            _ => "",
                        } 
                        : ManagementInterface.Messages.SensorsViewModel_SegmentedNetwork
                    )
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .ToPropertyEx(this, x => x.JoiningSessionDisabledReason)
                );
            });
        }

        /// <summary>
        /// One message can carry both parts; the DeviceInfo is applied before the JoinResult.
        /// </summary>
        private void HandleJoinSessionInfo(JoinSessionInfo js)
        {
            if (js.DeviceInfo != null)
                HandleDeviceInfo(js.DeviceInfo);
            if (js.JoinResult != null)
                HandleJoinResult(js.JoinResult);
        }

        /// <summary>
        /// Safe to call repeatedly: only the call that finds a live source cancels it and may show
        /// the popup, and every call clears the running flag.
        /// </summary>
        private void StopJoiningSession()
        {
            if (_joiningSessionCts != null)
            {
                // The field is cleared before cancelling, so the stream's scheduled cleanup sees a
                // mismatch and does not stop again or reopen the popup.
                var cts = _joiningSessionCts;
                _joiningSessionCts = null;

                cts.Cancel();
                cts.Dispose();

                // The popup opens only when a live session was stopped and at least one row has
                // Failed set.
                if (JoinedDevices.Where(d => d.Failed).Any())
                {
                    var viewmodel = new NotActivatedSensorsViewModel();

                    viewmodel.Sensors.AddRange(JoinedDevices.Where(d => d.Failed));
                
                    new NotActivatedSensorsPopupView { ViewModel = viewmodel }.Show();
                }
            }

            _joiningSessionIsRunningSubject.OnNext(false);
        }

        /// <summary>
        /// A live source means a session is already running, so the call returns. When the field is
        /// null the null-conditional gives null, which is not false, so a new session starts.
        /// </summary>
        private void StartJoiningSession()
        {
            if (_joiningSessionCts?.IsCancellationRequested == false) return;

            _joiningSessionIsRunningSubject.OnNext(true);

            try
            {
                // The local keeps this session's source, since the field may later be cleared or
                // replaced.
                var cts = _joiningSessionCts = new CancellationTokenSource();
                var joiningSessionDataStream = _sensorServiceClient.JoiningSession(new Empty(), cancellationToken: cts.Token);

                // Reads the stream on a pool thread so the UI thread never blocks. Whether the
                // stream ends, throws or is cancelled, the finally block calls StopJoiningSession
                // on the main thread (it may open the popup window), which resets the running
                // flag, unless this session was already stopped and the field holds a newer one.
                Task.Run(async () =>
                {
                    try
                    {
                        // Uses this session's own source, not the field, which a later session may
                        // hold. If StopJoiningSession has already disposed it, this throws; the
                        // catch logs that and the finally still runs.
                        await foreach (var js in joiningSessionDataStream.ResponseStream.ReadAllAsync(cts.Token))
                        {
                            // Pushed from the pool thread; the activation subscription moves
                            // handling to the UI thread, where the collections are changed.
                            _joinSessionInfoSubject.OnNext(js);
                        }
                    }
                    catch (Exception e)
                    {
                        _log.LogWarning(e, "Joiningsession stopped due to exception");
                    }
                    finally
                    {
                        RxApp.MainThreadScheduler.Schedule(() =>
                        {
                            if (_joiningSessionCts == cts)
                                StopJoiningSession();
                        });
                    }
                });
            }
            catch
            {
                // If opening the call throws, the field still holds the new source, so this
                // cancels it and clears the running flag.
                StopJoiningSession();
            }
        }


        /// <summary>
        /// First throws when nothing matches, and the catch turns that into false with a null row.
        /// With duplicate addresses the earliest row in the list wins.
        /// </summary>
        private bool FindDeviceInList(ulong ieeeAddress, out JoiningSensorRowViewModel joiningSensorRow)
        {
            try
            {
                joiningSensorRow = JoinedDevices.First(x => x.IeeeAddress == ieeeAddress);
                return true;
            }
            catch
            {
                joiningSensorRow = null;
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the order by moving rows to the end one by one. Example: [A,B,C] with B gives
        /// [A,C,B], then moving A and C gives [B,A,C]. A new row D on [A,B,C] ends as [D,A,B,C].
        /// </summary>
        private void AddOrMoveToTop(JoiningSensorRowViewModel deviceRow)
        {
            var copy = new ObservableCollection<JoiningSensorRowViewModel>(JoinedDevices);

            copy.Remove(deviceRow);
            JoinedDevices.Remove(deviceRow);
            JoinedDevices.Add(deviceRow);

            foreach (var r in copy)
            {
                JoinedDevices.Remove(r);
                JoinedDevices.Add(r);
            }
        }

        private void HandleJoinResult(JoinResult joinResult)
        {
            _log.LogInformation($"Received JoinResult: {joinResult}");

            // A known device gets the new result, its status is corrected, and it moves to the
            // top; an unknown one becomes a new row at the top.
            if (FindDeviceInList(joinResult.IeeeAddress, out var rowViewModel))
            {
                rowViewModel.JoinResult = joinResult;
                UpdateDeviceRowStatus(rowViewModel);
               AddOrMoveToTop(rowViewModel);
            }
            else
            {
                AddOrMoveToTop(new JoiningSensorRowViewModel { JoinResult = joinResult });
            }
        }

        /// <summary>
        /// Hardware defects are handled first and return early; other DeviceInfo fills in a row
        /// only once.
        /// </summary>
        private void HandleDeviceInfo(DeviceInfo deviceInfo)
        {
            _log.LogInformation($"Received DeviceInfo: {deviceInfo}");

            var found = FindDeviceInList(deviceInfo.IeeeAddress, out var joiningSensorRow);

            if(deviceInfo.HasHardwareDefect)
            {
                if (found)
                {
                    // A row created from DeviceInfo alone has no JoinResult yet, so it gets the
                    // same placeholder as an unknown device.
                    joiningSensorRow.JoinResult ??= new JoinResult
                    {
                        IeeeAddress = deviceInfo.IeeeAddress,
                        JoinDateTime = DateTime.UtcNow.ToTimestamp(),
                        NetworkAddress = 0
                    };
                    // Overwrites whatever status the server gave, so a defect always shows as
                    // Hardwaredefect.
                    joiningSensorRow.JoinResult.Status = JoinResult.Types.JoinStatus.Hardwaredefect;
                    joiningSensorRow.Info = deviceInfo;
                    AddOrMoveToTop(joiningSensorRow);
                }
                else
                {
                    // Only a device with no row so far triggers the popup signal, before its row
                    // is added.
                    _showHardwareDefectPopupSubject.OnNext(deviceInfo.IeeeAddress);
                    AddOrMoveToTop(new JoiningSensorRowViewModel 
                    { 
                        Info = deviceInfo,
                        JoinResult = new JoinResult
                        {
                            IeeeAddress = deviceInfo.IeeeAddress,
                            JoinDateTime = DateTime.UtcNow.ToTimestamp(),
                            NetworkAddress  = 0,
                            Status = JoinResult.Types.JoinStatus.Hardwaredefect
                        }
                    });
                }
                
                return;
            }
            
            // Checked after the defect branch, so these addresses are still shown when defective
            // but are otherwise dropped.
            if(deviceInfo.NetworkAddress >= 0xE000)
            {
                return;
            }

            if (!found)
            {
                // A row made here has no JoinResult, so the filter keeps it out of VisibleDevices
                // until one arrives.
                joiningSensorRow = new JoiningSensorRowViewModel();
            }

            // The first DeviceInfo for a row wins; later ones for the same address are ignored.
            if (joiningSensorRow.Info != null)
                return;

            joiningSensorRow.Info = deviceInfo;
            UpdateDeviceRowStatus(joiningSensorRow);
            AddOrMoveToTop(joiningSensorRow);                
        }

        /// <summary>
        /// Example: a row with Info and status Alreadyjoined or Denyalreadyqueued becomes Accept. A
        /// Queued row whose software version is below 6.0 becomes Denyincompatiblefirmware. Any
        /// other status is left unchanged.
        /// </summary>
        private void UpdateDeviceRowStatus(JoiningSensorRowViewModel deviceRow)
        {
            if (deviceRow.Info != null && (deviceRow.JoinResult?.Status == JoinResult.Types.JoinStatus.Alreadyjoined || deviceRow.JoinResult?.Status == JoinResult.Types.JoinStatus.Denyalreadyqueued))
            {
                deviceRow.JoinResult.Status = JoinResult.Types.JoinStatus.Accept;
                AddOrMoveToTop(deviceRow);
            }
            else if (deviceRow.JoinResult?.Status == JoinResult.Types.JoinStatus.Queued && deviceRow.SoftwareVersionAsVersion < new Version(6, 0))
            {
                deviceRow.JoinResult.Status = JoinResult.Types.JoinStatus.Denyincompatiblefirmware;
                AddOrMoveToTop(deviceRow);
            }
        }

        /// <summary>
        /// Disposes the defect subject and both commands.
        /// </summary>
        public void Dispose()
        {
            _showHardwareDefectPopupSubject.Dispose();

            StartJoiningSessionCommand?.Dispose();
            StopJoiningSessionCommand?.Dispose();
        }

        /// <summary>
        /// Exposed as an observable only, so subscribers can read the defect signals but cannot
        /// push new ones.
        /// </summary>
        public IObservable<ulong> ShowHardwareDefectPopup =>
            _showHardwareDefectPopupSubject.AsObservable();

        [ObservableAsProperty]
        public bool JoiningSessionIsRunning { get; }

        public ReactiveCommand<Unit, Unit> StartJoiningSessionCommand { get; }
        public ReactiveCommand<Unit, Unit> StopJoiningSessionCommand { get; }


        [ObservableAsProperty]
        public bool CanRunJoiningSession { get; }

        /// <summary>
        /// Both replay subjects keep only the latest value, so late subscribers, the start command
        /// included, see the current state at once.
        /// </summary>
        private readonly ReplaySubject<bool> _canRunJoiningSessionSubject = new ReplaySubject<bool>(1);
        private readonly ReplaySubject<bool> _joiningSessionIsRunningSubject = new ReplaySubject<bool>(1);
        /// <summary>
        /// A plain subject: items that arrive while nothing is subscribed are lost.
        /// </summary>
        private readonly Subject<JoinSessionInfo> _joinSessionInfoSubject = new Subject<JoinSessionInfo>();

        [ObservableAsProperty]
        public string JoiningSessionDisabledReason { get; }

        public string UrlPathSegment => "Sensors";
        public IScreen HostScreen { get; }

        public ObservableCollection<SensorListMessageViewModel> Messages { get; } = new ObservableCollection<SensorListMessageViewModel>();
        public ObservableCollection<JoiningSensorRowViewModel> JoinedDevices { get; } = new ObservableCollection<JoiningSensorRowViewModel>();
        /// <summary>
        /// Receives only rows that have a JoinResult, in the same order as JoinedDevices.
        /// </summary>
        public ObservableCollectionExtended<JoiningSensorRowViewModel>  VisibleDevices { get; } = new ObservableCollectionExtended<JoiningSensorRowViewModel>();
        /// <summary>
        /// The list control binds to this single list, which joins Messages and VisibleDevices.
        /// </summary>
        public CompositeCollection SensorListItems { get; } = new CompositeCollection();
        /// <summary>
        /// Used by the WhenActivated block in the constructor to start and dispose its
        /// subscriptions.
        /// </summary>
        public ViewModelActivator Activator { get; } = new ViewModelActivator();
    }
}
