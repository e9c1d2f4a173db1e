/*
 * View model for a ReactiveUI routed screen that lists drafting export configurations fetched
 * through the API client. It lets the user add an export of one of several types with default
 * settings, and edit, save or delete the selected one. Each add, save and delete ends by calling
 * Reload, which refetches exports, areas and times and clears the selection. Selecting an export
 * resolves a type-specific configuration view model from the service provider, chosen by the
 * configuration's ExportType string. The selection pipeline and an initial reload are set up only
 * on activation and are disposed on deactivation.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using DraftingService.Shared.Export;
using DraftingService.Shared.Models;
using ManagementInterface.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace ManagementInterface.ViewModels
{
    public class DraftingExportsViewModel : ReactiveObject, IDraftingExportsViewModel, IActivatableViewModel
    {
        /// <summary>
        /// Every read and write goes through this client; each mutating call is followed by a full
        /// reload rather than a local update of the collections.
        /// </summary>
        private readonly IDraftingApiClient _apiClient;
        /// <summary>
        /// The options value is read on every add, so the OncePerAlertEnabled default a new export
        /// receives follows the current options rather than a value captured at construction.
        /// </summary>
        private readonly IOptions<ManagementInterfaceOptions> _managementInterfaceOptions;

        /// <summary>
        /// Replaced wholesale by Reload; the [Reactive] weaver raises change notifications on each
        /// assignment, and the value stays null until the first reload completes.
        /// </summary>
        [Reactive]
        public ICollection<DraftingExportDto>? Exports { get; private set; }

        /// <summary>
        /// Handed to the configuration view model when an export is selected, so that view model
        /// only sees the areas loaded at that moment.
        /// </summary>
        [Reactive]
        public ICollection<DraftingAreaDto>? Areas { get; private set; }

        [Reactive]
        public ICollection<DraftingTimeDto>? Times { get; private set; }

        /// <summary>
        /// Set by the view; Reload resets it to null, which also makes
        /// SelectedExportConfigurationViewModel null through the activation pipeline.
        /// </summary>
        [Reactive]
        public DraftingExportDto? SelectedExport { get; set; }

        /// <summary>
        /// Backed by the ToPropertyEx pipeline set up in WhenActivated; it stays null before
        /// activation, with no selection, or for an ExportType the switch does not map.
        /// </summary>
        [ObservableAsProperty]
        public IDraftingExportConfigurationViewModel? SelectedExportConfigurationViewModel { get; }

        public string UrlPathSegment => "DraftingExports";
        public IScreen HostScreen { get; }
        public ReactiveCommand<Unit, Unit> ReloadCommand { get; }
        public ReactiveCommand<Unit, Unit> AddProtrackG1ExportCommand { get; }
        public ReactiveCommand<Unit, Unit> AddProtrackG2ExportCommand { get; }
        public ReactiveCommand<Unit, Unit> AddProtrackG3ExportCommand { get; }

        public ReactiveCommand<Unit, Unit> AddEvvazoGateExportCommand { get; }

        public ReactiveCommand<Unit, Unit> AddDeLavalDSGExportCommand { get; }

        public ReactiveCommand<Unit, Unit> AddODonnelExportCommand { get; }
        public ReactiveCommand<Unit, Unit> AddMistroExportCommand { get; }
        public ReactiveCommand<IExportConfiguration, Unit> SaveCommand { get; }
        public ReactiveCommand<IExportConfiguration, Unit> DeleteCommand { get; }

        public ViewModelActivator Activator { get; } = new();

        public DraftingExportsViewModel(IScreen screen,
                                        IDraftingApiClient apiClient,
                                        IServiceProvider serviceProvider,
                                        IOptions<ManagementInterfaceOptions> managementInterfaceOptions,
                                        ILogger<DraftingExportsViewModel> logger)
        {
            HostScreen = screen;
            _apiClient = apiClient;
            _managementInterfaceOptions = managementInterfaceOptions;

            // Each command logs its own failures through ThrownExceptions; in ReactiveUI an
            // unobserved command exception goes to the default exception handler instead of being
            // handled here.
            ReloadCommand = ReactiveCommand.CreateFromTask(Reload);
            ReloadCommand.ThrownExceptions.Subscribe(
                ex =>
                {
                    logger.LogError(ex, $"Error during execution of {nameof(ReloadCommand)}");
                });

            AddProtrackG1ExportCommand = ReactiveCommand.CreateFromTask(AddProtrackG1Export);
            AddProtrackG1ExportCommand.ThrownExceptions.Subscribe(
                ex =>
                {
                    logger.LogError(ex, $"Error during execution of {nameof(AddProtrackG1ExportCommand)}");
                });

            AddProtrackG2ExportCommand = ReactiveCommand.CreateFromTask(AddProtrackG2Export);
            AddProtrackG2ExportCommand.ThrownExceptions.Subscribe(
                ex =>
                {
                    logger.LogError(ex, $"Error during execution of {nameof(AddProtrackG2ExportCommand)}");
                });

            AddProtrackG3ExportCommand = ReactiveCommand.CreateFromTask(AddProtrackG3Export);
            AddProtrackG3ExportCommand.ThrownExceptions.Subscribe(
                ex =>
                {
                    logger.LogError(ex, $"Error during execution of {nameof(AddProtrackG3ExportCommand)}");
                });

            AddEvvazoGateExportCommand = ReactiveCommand.CreateFromTask(AddEvvazoGateExport);
            AddEvvazoGateExportCommand.ThrownExceptions.Subscribe(
                ex =>
                {
                    logger.LogError(ex, $"Error during execution of {nameof(AddEvvazoGateExportCommand)}");
                });

            AddDeLavalDSGExportCommand = ReactiveCommand.CreateFromTask(AddDeLavalDSGExport);
            AddDeLavalDSGExportCommand.ThrownExceptions.Subscribe(
                ex =>
                {
                    logger.LogError(ex, $"Error during execution of {nameof(AddDeLavalDSGExportCommand)}");
                });

            AddODonnelExportCommand = ReactiveCommand.CreateFromTask(AddODonnelExport);
            AddODonnelExportCommand.ThrownExceptions.Subscribe(
                ex =>
                {
                    logger.LogError(ex, $"Error during execution of {nameof(AddODonnelExportCommand)}");
                });

            AddMistroExportCommand = ReactiveCommand.CreateFromTask(AddMistroExport);
            AddMistroExportCommand.ThrownExceptions.Subscribe(
                ex =>
                {
                    logger.LogError(ex, $"Error during execution of {nameof(AddMistroExportCommand)}");
                });

            // Save and Delete take the configuration as a command parameter, so callers pass the
            // object to persist or remove when executing them.
            SaveCommand = ReactiveCommand.CreateFromTask<IExportConfiguration>(Save);
            SaveCommand.ThrownExceptions.Subscribe(
                ex =>
                {
                    logger.LogError(ex, $"Error during execution of {nameof(SaveCommand)}");
                });

            DeleteCommand = ReactiveCommand.CreateFromTask<IExportConfiguration>(Delete);
            DeleteCommand.ThrownExceptions.Subscribe(
                ex =>
                {
                    logger.LogError(ex, $"Error during execution of {nameof(DeleteCommand)}");
                });


            this.WhenActivated(
                d =>
                {
                    // Re-runs on every SelectedExport change, including the reset to null at the
                    // end of each reload.
                    this.WhenAnyValue(x => x.SelectedExport)
                        .Select(export =>
                        {
                            // The first arm is cast to the interface so the switch has a common
                            // result type. A null export makes the whole expression null, which
                            // the discard arm also matches. GetRequiredService throws if the
                            // matched view model type is not registered.
                            var vm = export?.Configuration.ExportType switch
                            {
                                "DummyExport"      => serviceProvider.GetRequiredService<DummyExportConfigurationViewModel>() as IDraftingExportConfigurationViewModel,
                                "ProtrackG1Export" => serviceProvider.GetRequiredService<ProtrackG1ExportConfigurationViewModel>(),
                                "ProtrackG2Export" => serviceProvider.GetRequiredService<ProtrackG2ExportConfigurationViewModel>(),
                                "ProtrackG3Export" => serviceProvider.GetRequiredService<ProtrackG3ExportConfigurationViewModel>(),
                                "EvvazoGateExport"   => serviceProvider.GetRequiredService<EvvazoGateExportConfigurationViewModel>(),
                                "DeLavalDSGExport" => serviceProvider.GetRequiredService<DeLavalDSGExportConfigurationViewModel>(),
                                "MistroExport"     => serviceProvider.GetRequiredService<MistroExportConfigurationViewModel>(),
                                "ODonnelExport"    => serviceProvider.GetRequiredService<ODonnelExportConfigurationViewModel>(),
                                _                  => null
                            };
                            if (vm == null)
                            {
                                return null;
                            }
                            // Areas and Times are copied in at selection time; a later reload does
                            // not update this view model, but it clears the selection anyway.
                            vm.AvailableAreas = Areas;
                            vm.AvailableTimes = Times;
                            // The null-forgiving operator holds because a null export always
                            // produced a null vm and returned above.
                            vm.Configuration = export!.Configuration;
                            return vm;
                        })
                        .ToPropertyEx(this, x => x.SelectedExportConfigurationViewModel)
                        .DisposeWith(d);

                    // Execute returns a cold observable, so it must be subscribed to run; the
                    // empty error handler keeps this subscription from faulting, while the error
                    // is still logged through ThrownExceptions. Disposing with d ties the
                    // subscription to the activation.
                    ReloadCommand.Execute()
                                 .Subscribe(_ =>{}, _ => {})
                                 .DisposeWith(d);
                });
        }

        /// <summary>
        /// Each add method follows the same steps: build a new configuration of its type, upsert
        /// it, then reload so the new entry appears in Exports.
        /// </summary>
        private async Task AddODonnelExport()
        {
            var configuration = new ODonnelExportConfiguration()
            {
                OncePerAlertEnabled = _managementInterfaceOptions.Value.DefaultDraftingCommandOncePerAlertEnabled
            };
            // ConfigureAwait(true) resumes on the captured context, so the property assignments in
            // Reload run on the thread that started the command.
            await _apiClient.UpsertConfiguration(configuration).ConfigureAwait(true);
            await Reload().ConfigureAwait(true);
        }
        
        private async Task AddMistroExport()
        {
            var configuration = new MistroExportConfiguration()
            {
                OncePerAlertEnabled = _managementInterfaceOptions.Value.DefaultDraftingCommandOncePerAlertEnabled
            };
            await _apiClient.UpsertConfiguration(configuration).ConfigureAwait(true);
            await Reload().ConfigureAwait(true);
        }

        private async Task AddProtrackG1Export()
        {
            var configuration = new ProtrackG1ExportConfiguration()
            {
                OncePerAlertEnabled = _managementInterfaceOptions.Value.DefaultDraftingCommandOncePerAlertEnabled
            };
            await _apiClient.UpsertConfiguration(configuration).ConfigureAwait(true);
            await Reload().ConfigureAwait(true);
        }

        private async Task AddProtrackG2Export()
        {
            var configuration = new ProtrackG2ExportConfiguration()
            {
                OncePerAlertEnabled = _managementInterfaceOptions.Value.DefaultDraftingCommandOncePerAlertEnabled
            };
            await _apiClient.UpsertConfiguration(configuration).ConfigureAwait(true);
            await Reload().ConfigureAwait(true);
        }

        private async Task AddProtrackG3Export()
        {
            var configuration = new ProtrackG3ExportConfiguration()
            {
                OncePerAlertEnabled = _managementInterfaceOptions.Value.DefaultDraftingCommandOncePerAlertEnabled
            };
            await _apiClient.UpsertConfiguration(configuration).ConfigureAwait(true);
            await Reload().ConfigureAwait(true);
        }
        
        private async Task AddEvvazoGateExport()
        {
            // Unlike the other add methods, this one does not set OncePerAlertEnabled from the
            // options, so the new configuration keeps whatever default its type gives it.
            var configuration = new EvvazoGateExportConfiguration();
            await _apiClient.UpsertConfiguration(configuration).ConfigureAwait(true);
            await Reload().ConfigureAwait(true);
        }

        
        private async Task AddDeLavalDSGExport()
        {
            var configuration = new DeLavalDSGExportConfiguration()
            {
                OncePerAlertEnabled = _managementInterfaceOptions.Value.DefaultDraftingCommandOncePerAlertEnabled
            };
            await _apiClient.UpsertConfiguration(configuration).ConfigureAwait(true);
            await Reload().ConfigureAwait(true);
        }

        /// <summary>
        /// Removes by the configuration's Id only; the reload afterwards drops the entry from
        /// Exports and clears the selection.
        /// </summary>
        private async Task Delete(IExportConfiguration arg)
        {
            await _apiClient.DeleteConfiguration(arg.Id).ConfigureAwait(true);
            await Reload().ConfigureAwait(true);
        }

        /// <summary>
        /// The same upsert call the add methods use; the reload afterwards replaces Exports, so the
        /// user must reselect the export to keep editing it.
        /// </summary>
        private async Task Save(IExportConfiguration arg)
        {
            await _apiClient.UpsertConfiguration(arg).ConfigureAwait(true);
            await Reload().ConfigureAwait(true);
        }

        /// <summary>
        /// The three requests run one after another. If a later one throws, the earlier properties
        /// are already updated and SelectedExport is not cleared, because the reset is the last
        /// step.
        /// </summary>
        private async Task Reload()
        {
            Exports = await _apiClient.GetExports().ConfigureAwait(true);
            Areas = await _apiClient.GetAreas().ConfigureAwait(true);
            Times = await _apiClient.GetTimes().ConfigureAwait(true);
            // Clearing the selection also drops the configuration view model, so no editor keeps
            // pointing at a configuration object from the previous load.
            SelectedExport = null;
        }
    }
}
