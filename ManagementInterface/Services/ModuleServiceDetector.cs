/*
 * Works out which modules the menu shows and which answer. The four Visible flags are fixed in the
 * constructor from the installed module names. Each Enabled property is fed by an observable: the
 * coordinator detector for the sensor network, and a 5 s status poll for the other three.
 * DashboardEnabled follows the login state, and NrOfModulesRunning is recomputed from the four
 * Enabled flags whenever one changes.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using CoreService.Abstractions;
using Google.Protobuf.WellKnownTypes;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace ManagementInterface.Services
{
    /// <summary>
    /// Tells the menu which modules are installed (Visible, read once at start) and answering
    /// (Enabled), and whether the dashboard may be opened.
    /// </summary>
    public class ModuleServiceDetector : ReactiveObject
    {
        /// <summary>
        /// Compared with the names from IInstalledModulesProvider; a module not in that list is
        /// hidden and never polled.
        /// </summary>
        private const string coordinatorService = "CoordinatorService";
        private const string draftingService = "DraftingService";
        private const string alertExportService = "AlertExportService";
        private const string cowDataService = "CowDataService";

        public ModuleServiceDetector(
            IInstalledModulesProvider installedModulesProvider,
            CoordinatorServiceDetector coordinatorServiceDetector,
            IAuthenticationService authenticationService,
            DraftingService.Grpc.DraftingService.DraftingServiceClient draftingServiceClient,
            AlertExportService.Grpc.AlertExportService.AlertExportServiceClient alertExportServiceClient,
            CowDataService.Grpc.CowDataService.CowDataServiceClient cowDataServiceClient)
        {
            // Read once, so the Visible flags never change for this instance.
            var installed = installedModulesProvider.GetInstalledModules().Select(m => m.name).ToList();
            SensorNetworkVisible = installed.Contains(coordinatorService);
            DraftingVisible = installed.Contains(draftingService);
            AlertExportVisible = installed.Contains(alertExportService);
            CowDataInterfaceVisible = installed.Contains(cowDataService);

            // Detection counts only for an installed coordinator; otherwise every detection maps
            // to false.
            coordinatorServiceDetector.Detected
                .Select(detected => SensorNetworkVisible && detected)
                .ObserveOn(RxApp.MainThreadScheduler)
                .ToPropertyEx(this, x => x.SensorNetworkEnabled);
            // For a module that is not installed, Answers yields one false and makes no rpc.
            Answers(DraftingVisible, ct => draftingServiceClient.DraftingStatusAsync(new Empty(), cancellationToken: ct).ResponseAsync)
                .ToPropertyEx(this, x => x.DraftingEnabled);
            Answers(AlertExportVisible, ct => alertExportServiceClient.AlertExportStatusAsync(new Empty(), cancellationToken: ct).ResponseAsync)
                .ToPropertyEx(this, x => x.AlertExportEnabled);
            Answers(CowDataInterfaceVisible, ct => cowDataServiceClient.CowDataStatusAsync(new Empty(), cancellationToken: ct).ResponseAsync)
                .ToPropertyEx(this, x => x.CowDataInterfaceEnabled);

            authenticationService.UserIsLoggedIn
                .ObserveOn(RxApp.MainThreadScheduler)
                .ToPropertyEx(this, x => x.DashboardEnabled);

            // Example: sensor network and drafting enabled, the other two not, gives 2.
            this.WhenAnyValue(
                    x => x.SensorNetworkEnabled,
                    x => x.DraftingEnabled,
                    x => x.AlertExportEnabled,
                    x => x.CowDataInterfaceEnabled,
                    (a, b, c, d) => new[] { a, b, c, d }.Count(enabled => enabled))
                .ToPropertyEx(this, x => x.NrOfModulesRunning);
        }

        public bool SensorNetworkVisible { get; }

        public bool DraftingVisible { get; }

        public bool AlertExportVisible { get; }

        public bool CowDataInterfaceVisible { get; }

        /// <summary>
        /// ReactiveUI.Fody backs these with the observables bound by ToPropertyEx; each reads false
        /// until its first value arrives.
        /// </summary>
        [ObservableAsProperty]
        public bool SensorNetworkEnabled { get; }

        [ObservableAsProperty]
        public bool DraftingEnabled { get; }

        [ObservableAsProperty]
        public bool AlertExportEnabled { get; }

        [ObservableAsProperty]
        public bool CowDataInterfaceEnabled { get; }

        [ObservableAsProperty]
        public bool DashboardEnabled { get; }

        /// <summary>
        /// Ranges from 0 to 4.
        /// </summary>
        [ObservableAsProperty]
        public int NrOfModulesRunning { get; }

        /// <summary>
        /// Calls the status rpc of an installed module at once and every 5 s; a failed call reads
        /// as not answering. A call still running at the next tick is cancelled.
        /// </summary>
        private static IObservable<bool> Answers(bool visible, Func<CancellationToken, Task> statusCall)
        {
            // The flag is fixed at construction, so a hidden module stays false.
            if (!visible)
            {
                return Observable.Return(false);
            }

            // The zero due time makes the first call start at once; each later tick starts a new
            // call.
            return Observable.Timer(TimeSpan.Zero, TimeSpan.FromSeconds(5))
                .Select(_ => Observable.FromAsync(async ct =>
                {
                    try
                    {
                        // The reply's content is ignored; any completed call counts as answering.
                        // The continuation may run off the UI thread, hence the ObserveOn below.
                        await statusCall(ct).ConfigureAwait(false);
                        return true;
                    }
                    catch (Exception)
                    {
                        // A call cancelled by the next tick also lands here, but Switch has
                        // already dropped it, so its false is never seen.
                        return false;
                    }
                }))
                .Switch()
                .ObserveOn(RxApp.MainThreadScheduler);
        }
    }
}
