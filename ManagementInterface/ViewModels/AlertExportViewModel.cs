using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using AlertExportClient.Client;
using Microsoft.Extensions.Logging;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace ManagementInterface.ViewModels
{
    /// <summary>
    /// Shows the alert export settings stored by the service and posts each change at once.
    /// </summary>
    public class AlertExportViewModel : ReactiveObject, IAlertExportViewModel
    {
        private readonly IAlertExportApiClient _apiClient;
        private readonly ILogger<AlertExportViewModel> _logger;

        public AlertExportViewModel(IScreen screen, IAlertExportApiClient apiClient, ILogger<AlertExportViewModel> logger)
        {
            HostScreen = screen;
            _apiClient = apiClient;
            _logger = logger;

            ManualTriggerCommand = ReactiveCommand.CreateFromTask(() => _apiClient.PostManualTrigger());
            ManualTriggerCommand.ThrownExceptions.Subscribe(
                ex =>
                {
                    logger.LogError(ex, $"Error during execution of {nameof(ManualTriggerCommand)}");
                });

            // Changes are watched only once the stored settings are loaded, so the load itself
            // posts nothing; the posts run one after another in the order of the changes.
            this.WhenActivated(d =>
            {
                d(Observable.FromAsync(Load)
                    .SelectMany(_ => Observable.Merge(
                            this.WhenAnyValue(x => x.Enabled).Skip(1)
                                .Select(enabled => Observable.FromAsync(() => Post(enabled, _apiClient.PostEnabled))),
                            this.WhenAnyValue(x => x.ExportDirectory).Skip(1)
                                .Select(directory => Observable.FromAsync(() => Post(directory, _apiClient.PostExportDirectory))),
                            this.WhenAnyValue(x => x.ExportType).Skip(1)
                                .Select(type => Observable.FromAsync(() => Post(type, _apiClient.PostExportType))))
                        .Concat())
                    .Subscribe(
                        _ => { },
                        ex => logger.LogError(ex, "Loading the alert export settings failed")));
            });
        }

        public string UrlPathSegment => "AlertExport";

        public IScreen HostScreen { get; }

        public ViewModelActivator Activator { get; } = new ViewModelActivator();

        [Reactive]
        public bool Enabled { get; set; }

        [Reactive]
        public string ExportDirectory { get; set; }

        [Reactive]
        public string ExportType { get; set; }

        [Reactive]
        public string[] SupportedExportTypes { get; private set; }

        /// <summary>
        /// Null until a change is posted; then whether the service stored the value sent.
        /// </summary>
        [Reactive]
        public bool? IsSaved { get; private set; }

        public ReactiveCommand<Unit, Unit> ManualTriggerCommand { get; }

        private async Task Load()
        {
            Enabled = await _apiClient.GetEnabled();
            ExportDirectory = await _apiClient.GetExportDirectory();
            // The supported types come before the type, so a selector bound to both can show it.
            SupportedExportTypes = await _apiClient.GetSupportedExportTypes();
            ExportType = await _apiClient.GetExportType();
        }

        /// <summary>
        /// The service answers the value it stored, so anything else, or a failed call, is not
        /// saved.
        /// </summary>
        private async Task<Unit> Post<T>(T value, Func<T, Task<T>> post)
        {
            try
            {
                var stored = await post(value);
                IsSaved = EqualityComparer<T>.Default.Equals(stored, value);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Posting an alert export setting failed");
                IsSaved = false;
            }

            return Unit.Default;
        }
    }
}
