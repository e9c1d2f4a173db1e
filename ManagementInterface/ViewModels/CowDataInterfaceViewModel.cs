/*
 * Edits the cow data export settings held by the gRPC service. On activation it loads the stored
 * values, then watches edits. A source change reloads versions, then filters, then stores. A
 * version change reloads filters and stores; a filter or directory change stores; the enable
 * switch is sent on its own. _updating keeps the view model's own sets from being queued as edits.
 * The manual upload goes through a dialog: one command opens it, Ok uploads and shows the result,
 * Cancel closes it.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using CowDataService.Grpc;
using Google.Protobuf.WellKnownTypes;
using Microsoft.Extensions.Logging;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace ManagementInterface.ViewModels
{
    /// <summary>
    /// Edits the cow data export settings stored by the cow data service and uploads on request.
    /// </summary>
    public class CowDataInterfaceViewModel : ReactiveObject, ICowDataInterfaceViewModel
    {
        private readonly CowDataService.Grpc.CowDataService.CowDataServiceClient _client;
        private readonly ILogger<CowDataInterfaceViewModel> _logger;

        /// <summary>
        /// True while the view model itself sets the settings, so those sets are not taken as user
        /// changes.
        /// </summary>
        private bool _updating;

        public CowDataInterfaceViewModel(
            IScreen screen,
            CowDataService.Grpc.CowDataService.CowDataServiceClient client,
            ILogger<CowDataInterfaceViewModel> logger)
        {
            HostScreen = screen;
            _client = client;
            _logger = logger;

            // Only opens the dialog and clears the last result message; nothing is sent until
            // ManualTriggerOkCommand runs.
            ManualTriggerUploadCommand = ReactiveCommand.Create(() =>
            {
                ManualTriggerMessage = string.Empty;
                IsManualTriggerOpen = true;
            });
            // Upload never closes the dialog, so its result message stays visible until Cancel.
            ManualTriggerOkCommand = ReactiveCommand.CreateFromTask(Upload);
            ManualTriggerCancelCommand = ReactiveCommand.Create(() => { IsManualTriggerOpen = false; });

            // Changes are watched only once the stored settings are loaded, so the load itself
            // stores nothing; the handlers run one after another in the order of the changes.
            this.WhenActivated(d =>
            {
                // Where is checked as each change is raised, so sets made inside ReloadVersions or
                // ReloadFilters while _updating is true are dropped before a handler exists. The
                // enable switch joins after Where and Do, so it is never filtered and never sets
                // IsChanged. Concat subscribes to each FromAsync only after the previous one ends,
                // so handlers start in change order. Run catches each step's errors, so one failed
                // call does not end the watching. If Load throws, only the error is logged and
                // nothing is watched.
                d(Observable.FromAsync(Load)
                    .SelectMany(_ => Observable.Merge(
                            this.WhenAnyValue(x => x.ExportType).Skip(1).Select(_ => Observable.FromAsync(() => Run(ReloadVersions))),
                            this.WhenAnyValue(x => x.ExportVersion).Skip(1).Select(_ => Observable.FromAsync(() => Run(ReloadFilters))),
                            this.WhenAnyValue(x => x.FileFilter, x => x.EventFilter, x => x.ExportDirectory).Skip(1).Select(_ => Observable.FromAsync(() => Run(Store))))
                        .Where(_ => !_updating)
                        .Do(_ => IsChanged = true)
                        .Merge(this.WhenAnyValue(x => x.CowDataExportEnabled).Skip(1)
                            .Select(enabled => Observable.FromAsync(() => Run(() => SetEnabled(enabled)))))
                        .Concat())
                    .Subscribe(
                        _ => { },
                        ex => logger.LogError(ex, "Loading the cow data settings failed")));
            });
        }

        public string UrlPathSegment => "CowDataInterface";

        public IScreen HostScreen { get; }

        public ViewModelActivator Activator { get; } = new ViewModelActivator();

        [Reactive]
        public bool CowDataExportEnabled { get; set; }

        [Reactive]
        public string[] SupportedExportTypes { get; private set; }

        /// <summary>
        /// The selected source, one of SupportedExportTypes.
        /// </summary>
        [Reactive]
        public string ExportType { get; set; }

        [Reactive]
        public string[] SupportedExportVersions { get; private set; }

        [Reactive]
        public string ExportVersion { get; set; }

        [Reactive]
        public string FileFilterHeader { get; set; }

        [Reactive]
        public string FileFilter { get; set; }

        [Reactive]
        public string EventFilterHeader { get; set; }

        [Reactive]
        public string EventFilter { get; set; }

        [Reactive]
        public string ExportDirectory { get; set; }

        /// <summary>
        /// Both null until the first change; IsChanged stays true until a change is stored.
        /// </summary>
        [Reactive]
        public bool? IsChanged { get; private set; }

        [Reactive]
        public bool? SettingsAreSaved { get; private set; }

        [Reactive]
        public bool IsManualTriggerOpen { get; set; }

        [Reactive]
        public string ManualTriggerMessage { get; private set; }

        public ReactiveCommand<Unit, Unit> ManualTriggerUploadCommand { get; }

        public ReactiveCommand<Unit, Unit> ManualTriggerOkCommand { get; }

        public ReactiveCommand<Unit, Unit> ManualTriggerCancelCommand { get; }

        /// <summary>
        /// Every set here happens before the watches subscribe, so none counts as a change.
        /// </summary>
        private async Task Load()
        {
            CowDataExportEnabled = (await _client.IsEnabledAsync(new Empty())).Enabled;
            SupportedExportTypes = (await _client.GetCowDataSourcesAsync(new Empty())).Sources.ToArray();
            var settings = await _client.GetStoredSettingsAsync(new Empty());
            // The versions are fetched for the stored source and set before ExportType and
            // ExportVersion.
            SupportedExportVersions = await GetVersions(settings.Source);
            ExportType = settings.Source;
            ExportVersion = settings.Version;
            ExportDirectory = settings.ExportDirectory;
            var filters = await GetFilters(settings.Source, settings.Version);
            FileFilterHeader = filters.FileFilterHeader;
            EventFilterHeader = filters.EventFilterHeader;
            // An empty or null stored filter shows the service's default filter for that source
            // and version.
            FileFilter = string.IsNullOrEmpty(settings.FileFilter) ? filters.FileFilter : settings.FileFilter;
            EventFilter = string.IsNullOrEmpty(settings.EventFilter) ? filters.EventFilter : settings.EventFilter;
        }

        /// <summary>
        /// After a source change: its versions, keeping the selected version only if the source has
        /// it, then its filters.
        /// </summary>
        private async Task ReloadVersions()
        {
            var versions = await GetVersions(ExportType);
            // Example: versions {"1","2"} keep a current "2" but replace a current "3" with "1";
            // an empty list gives null, which GetFilters sends as an empty string.
            var version = versions.Contains(ExportVersion) ? ExportVersion : versions.FirstOrDefault();
            // No await lies between setting and clearing the flag, so only the sets in between are
            // skipped by the watch.
            _updating = true;
            SupportedExportVersions = versions;
            ExportVersion = version;
            _updating = false;
            // The version may have changed, and the filters belong to source and version, so they
            // are reloaded, which also stores.
            await ReloadFilters();
        }

        /// <summary>
        /// After a source or version change: its filter headers, and its default filters replace
        /// the current ones; then the settings are stored.
        /// </summary>
        private async Task ReloadFilters()
        {
            var filters = await GetFilters(ExportType, ExportVersion);
            _updating = true;
            FileFilterHeader = filters.FileFilterHeader;
            EventFilterHeader = filters.EventFilterHeader;
            // The defaults overwrite any filter typed for the previous source or version.
            FileFilter = filters.FileFilter;
            EventFilter = filters.EventFilter;
            _updating = false;
            await Store();
        }

        private async Task Store()
        {
            // A false Success leaves IsChanged true; a thrown call reaches Run, which marks the
            // settings unsaved and leaves IsChanged as it was.
            var result = await _client.SetStoredSettingsAsync(CurrentSettings());
            SettingsAreSaved = result.Success;
            IsChanged = !result.Success;
        }

        private async Task SetEnabled(bool enabled)
        {
            // The reply is discarded; only a thrown call is reported, through Run.
            await _client.SetEnabledAsync(new CowDataConfig { Enabled = enabled });
        }

        /// <summary>
        /// A failed step leaves the settings unsaved.
        /// </summary>
        private async Task<Unit> Run(Func<Task> step)
        {
            // Returns Unit so the FromAsync wrapping it has a value for Concat to pass on.
            try
            {
                await step();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Storing the cow data settings failed");
                SettingsAreSaved = false;
            }

            return Unit.Default;
        }

        private async Task Upload()
        {
            try
            {
                // Sends the current values, which may differ from the stored ones if the last
                // store failed.
                var result = await _client.UploadCowDataAsync(CurrentSettings());
                ManualTriggerMessage = result.Success ? Messages.UploadSuccessfulMessage : Messages.UploadFailedMessage;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Uploading the cow data failed");
                ManualTriggerMessage = Messages.UploadFailedMessage;
            }
        }

        private async Task<string[]> GetVersions(string source)
        {
            // Google.Protobuf string fields reject null, so a missing source is sent as an empty
            // string.
            var response = await _client.GetCowDataSourceVersionsAsync(new StringValue { Value = source ?? string.Empty });
            return response.Versions.ToArray();
        }

        private async Task<CowDataVersionFilterResponse> GetFilters(string source, string version)
        {
            return await _client.GetCowDataSourceVersionsFiltersAsync(new CowDataVersionFilterRequest
            {
                Source = source ?? string.Empty,
                Version = version ?? string.Empty
            });
        }

        /// <summary>
        /// Shared by Store and Upload, and maps each null value to an empty string for the same
        /// protobuf reason.
        /// </summary>
        private CowDataSourceSettings CurrentSettings()
        {
            return new CowDataSourceSettings
            {
                Source = ExportType ?? string.Empty,
                Version = ExportVersion ?? string.Empty,
                FileFilter = FileFilter ?? string.Empty,
                EventFilter = EventFilter ?? string.Empty,
                ExportDirectory = ExportDirectory ?? string.Empty
            };
        }
    }
}
