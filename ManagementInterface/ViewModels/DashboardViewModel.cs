/*
 * A ReactiveUI dashboard view model that polls a ServiceMonitoring instance on timers while its
 * view is active and copies that service's per-module status dictionary into bindable properties.
 * On activation, timers trigger the monitoring calls: core every five minutes, each app module
 * every five seconds. A faster 0.3 second timer rebuilds the displayed lists from whatever
 * ListModuleStates holds at that moment, so the refresh and the monitoring calls run
 * independently. The menu command toggles SelectedMenuItem, which picks the module whose
 * sub-states fill AppServiceSubStates. All timers are disposed together when the view deactivates.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ManagementInterface.Models;
using ManagementInterface.Services;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;

namespace ManagementInterface.ViewModels
{
    public class DashboardViewModel : ReactiveObject, IRoutableViewModel, IEnableLogger, IDashboardViewModel, IActivatableViewModel
    {
        #region Private
        /// <summary>
        /// Source of every status shown. UpdateServiceStates reads its ListModuleStates, and the
        /// MonitorService_* wrappers ask it to refresh that data.
        /// </summary>
        private readonly ServiceMonitoring _serviceMonitoring;

        /// <summary>
        /// A sub-state flag of true is shown as TextOk and false as TextError. No other status text
        /// is produced.
        /// </summary>
        private const string TextOk = "Ok";
        private const string TextError = "Error";

        /// <summary>
        /// This holds the state of each module + submodule in a dictionary.
        /// </summary>
        private IDictionary<string, ModuleDetails> ListModuleStates;  //key module name, value submodule states

        /// <summary>
        /// Wraps the service's Task in a Task&lt;Unit&gt; so SelectMany in Initialize can merge it
        /// into the timer stream. ConfigureAwait(true) resumes on the captured context, which is
        /// the UI thread because the tick was observed there.
        /// </summary>
        private async Task<Unit> MonitorService_CoreStates()
        {
            await _serviceMonitoring.Service_Monitoring_CoreStatus().ConfigureAwait(true);
            return Unit.Default;
        }

        /// <summary>
        /// Initialize passes SensorNetworkVisible and SensorNetworkEnabled, read again on every
        /// tick, so detector changes take effect on the next poll.
        /// </summary>
        private async Task<Unit> MonitorService_CoordinatorStates(bool moduleInstalled, bool moduleActive)
        {
            await _serviceMonitoring.Service_Monitoring_CoordinatorStatus(moduleInstalled, moduleActive).ConfigureAwait(true);
            return Unit.Default;
        }

        /// <summary>
        /// Same shape as the coordinator wrapper, with only the installed flag. The AlertExport and
        /// CowData wrappers below follow the same pattern.
        /// </summary>
        private async Task<Unit> MonitorService_DraftingStates(bool ModuleInstalled)
        {
            await _serviceMonitoring.Service_Monitoring_DraftingStatus(ModuleInstalled).ConfigureAwait(true);
            return Unit.Default;
        }

        private async Task<Unit> MonitorService_AlertExportStates(bool ModuleInstalled)
        {
            await _serviceMonitoring.Service_Monitoring_AlertExportStatus(ModuleInstalled).ConfigureAwait(true);
            return Unit.Default;
        }


        private async Task<Unit> MonitorService_CowDataStates(bool ModuleInstalled)
        {
            await _serviceMonitoring.Service_Monitoring_CowDataStatus(ModuleInstalled).ConfigureAwait(true);
            return Unit.Default;
        }

        /// <summary>
        /// Called every 0.3 seconds on the UI thread. It builds new arrays on every call, so the
        /// collection properties get a new reference each tick and raise a change notification even
        /// when no status changed. The bool properties only notify when their value actually flips.
        /// </summary>
        private void UpdateServiceStates()
        {
            if (_serviceMonitoring != null)
            {
                // Any exception is swallowed, such as a module or submodule key the service has
                // not filled yet, or a null OverallState. Properties assigned before the failure
                // keep their new values, and later ones keep their previous values until a tick
                // succeeds.
                try
                {

                    // GUI_Label_CoreItems supplies the display name and Label_CoreItems the
                    // dictionary key at the same index, so the two arrays must stay aligned. For
                    // example, if SubModuleStates[Label_CoreItems[1]] is false, the second row
                    // reads "Error".
                    CoreServiceStates = new[]
                    {
                        new IDashboardViewModel.StatusViewModel()
                        {
                            Name = ServiceMonitoring.GUI_Label_CoreItems[0],
                            Status = _serviceMonitoring.ListModuleStates[ServiceMonitoring.Label_Core].SubModuleStates[ServiceMonitoring.Label_CoreItems[0]] ? TextOk : TextError
                        },
                        new IDashboardViewModel.StatusViewModel()
                        {
                            Name = ServiceMonitoring.GUI_Label_CoreItems[1],
                            Status = _serviceMonitoring.ListModuleStates[ServiceMonitoring.Label_Core].SubModuleStates[ServiceMonitoring.Label_CoreItems[1]] ? TextOk : TextError
                        },
                        new IDashboardViewModel.StatusViewModel()
                        {
                            Name = ServiceMonitoring.GUI_Label_CoreItems[2],
                            Status = _serviceMonitoring.ListModuleStates[ServiceMonitoring.Label_Core].SubModuleStates[ServiceMonitoring.Label_CoreItems[2]] ? TextOk : TextError
                        },
                    };

                    // Only the selected module gets a detail list. When SelectedMenuItem is None,
                    // or any other value, the final else branch clears the header and list.
                    if (SelectedMenuItem==DashboardItems.SensorNetwork)
                    {
                        AppServiceSubStatesHeader  = ServiceMonitoring.GUI_Label_SensorNetwork;
                        // The sensor network detail lists four coordinator sub-states, indexed 0
                        // to 3 in both label arrays.
                        AppServiceSubStates = new[]
                        {
                            new IDashboardViewModel.StatusViewModel()
                            {
                                Name = ServiceMonitoring.GUI_Label_CoordinatorItems[0],
                                Status = _serviceMonitoring.ListModuleStates[ServiceMonitoring.Label_SensorNetwork].SubModuleStates[ServiceMonitoring.Label_CoordinatorItems[0]] ? TextOk : TextError
                            },
                            new IDashboardViewModel.StatusViewModel()
                            {
                                Name = ServiceMonitoring.GUI_Label_CoordinatorItems[1],
                                Status = _serviceMonitoring.ListModuleStates[ServiceMonitoring.Label_SensorNetwork].SubModuleStates[ServiceMonitoring.Label_CoordinatorItems[1]]  ? TextOk : TextError
                            },
                            new IDashboardViewModel.StatusViewModel()
                            {
                                Name = ServiceMonitoring.GUI_Label_CoordinatorItems[2],
                                Status = _serviceMonitoring.ListModuleStates[ServiceMonitoring.Label_SensorNetwork].SubModuleStates[ServiceMonitoring.Label_CoordinatorItems[2]] ? TextOk : TextError
                            },
                            new IDashboardViewModel.StatusViewModel()
                            {
                                Name = ServiceMonitoring.GUI_Label_CoordinatorItems[3],
                                Status = _serviceMonitoring.ListModuleStates[ServiceMonitoring.Label_SensorNetwork].SubModuleStates[ServiceMonitoring.Label_CoordinatorItems[3]] ? TextOk : TextError
                            },                            
                        };
                    }
                    else if (SelectedMenuItem == DashboardItems.Drafting)
                    {
                        AppServiceSubStatesHeader  = ServiceMonitoring.GUI_Label_Drafting;
                        // Drafting shows two sub-states. Its display-name and key arrays are
                        // paired by index like the others.
                        AppServiceSubStates = new[]
                        {
                            new IDashboardViewModel.StatusViewModel()
                            {
                                Name = ServiceMonitoring.GUI_Label_DraftingItems[0],
                                
                                Status = _serviceMonitoring.ListModuleStates[ServiceMonitoring.Label_Drafting].SubModuleStates[ServiceMonitoring.Label_DraftingItems[0]] ? TextOk : TextError
                            },
                            new IDashboardViewModel.StatusViewModel()
                            {
                                Name =ServiceMonitoring.GUI_Label_DraftingItems[1],
                                Status = _serviceMonitoring.ListModuleStates[ServiceMonitoring.Label_Drafting].SubModuleStates[ServiceMonitoring.Label_DraftingItems[1]]  ? TextOk : TextError,
                            },
                        };
                    }
                    else if (SelectedMenuItem == DashboardItems.AlertExport)
                    {
                        AppServiceSubStatesHeader  = ServiceMonitoring.GUI_Label_AlertExport;
                        // AlertExport shows two sub-states, built the same way.
                        AppServiceSubStates = new[]
                        {
                            new IDashboardViewModel.StatusViewModel()
                            {
                                Name = ServiceMonitoring.GUI_Label_AlertExportItems[0],
                                Status = _serviceMonitoring.ListModuleStates[ServiceMonitoring.Label_AlertExport].SubModuleStates[ServiceMonitoring.Label_AlertExportItems[0]] ? TextOk : TextError
                            },
                            new IDashboardViewModel.StatusViewModel()
                            {
                                Name = ServiceMonitoring.GUI_Label_AlertExportItems[1],
                                Status = _serviceMonitoring.ListModuleStates[ServiceMonitoring.Label_AlertExport].SubModuleStates[ServiceMonitoring.Label_AlertExportItems[1]]  ? TextOk : TextError
                            },
                        };
                    }
                    else if (SelectedMenuItem == DashboardItems.CowDataInterface)
                    {
                        AppServiceSubStatesHeader = ServiceMonitoring.GUI_Label_CowData;
                        // CowData shows two sub-states, built the same way.
                        AppServiceSubStates = new[]
                        {
                            new IDashboardViewModel.StatusViewModel()
                            {
                                Name = ServiceMonitoring.GUI_Label_CowDataItems[0],
                                Status = _serviceMonitoring.ListModuleStates[ServiceMonitoring.Label_CowData].SubModuleStates[ServiceMonitoring.Label_CowDataItems[0]] ? TextOk : TextError
                            },
                            new IDashboardViewModel.StatusViewModel()
                            {
                                Name = ServiceMonitoring.GUI_Label_CowDataItems[1],
                                Status = _serviceMonitoring.ListModuleStates[ServiceMonitoring.Label_CowData].SubModuleStates[ServiceMonitoring.Label_CowDataItems[1]]  ? TextOk : TextError
                            },
                        };
                    }
                    else
                    {
                        // Both are set to null rather than to an empty list, so nothing is bound
                        // for the detail panel.
                        AppServiceSubStatesHeader  = null;
                        AppServiceSubStates = null;
                    }

                    // Overall status is copied only for modules the detector reports as visible. A
                    // hidden module's property keeps its last value, which is false if it was
                    // never set. OverallState.Value throws if the state is null, and the catch
                    // then skips the remaining modules for this tick.
                    if (ModuleServiceDetector.SensorNetworkVisible)
                    {
                        SensorNetworkStatus = _serviceMonitoring.ListModuleStates[ServiceMonitoring.Label_SensorNetwork].OverallState.Value;
                    }
                    if (ModuleServiceDetector.DraftingVisible)
                    {
                        DraftingStatus = _serviceMonitoring.ListModuleStates[ServiceMonitoring.Label_Drafting].OverallState.Value;
                    }
                    if (ModuleServiceDetector.AlertExportVisible)
                    {
                        AlertExportStatus = _serviceMonitoring.ListModuleStates[ServiceMonitoring.Label_AlertExport].OverallState.Value;
                    }
                    if (ModuleServiceDetector.CowDataInterfaceVisible)
                    {
                        CowDataStatus = _serviceMonitoring.ListModuleStates[ServiceMonitoring.Label_CowData].OverallState.Value;
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion

        #region View model properties


        /// <summary>
        /// The setter is private, so this changes only through HandleDashboardMenuItemClicked.
        /// UpdateServiceStates reads it on the next tick, so a click shows within about 0.3
        /// seconds.
        /// </summary>
        [Reactive]
        public DashboardItems SelectedMenuItem { get; private set; }
        [Reactive]
        public ICollection<IDashboardViewModel.StatusViewModel> CoreServiceStates { get; set; }
        [Reactive]
        public bool SensorNetworkStatus { get; set; }

        [Reactive]
        public bool DraftingStatus { get; set; }


        [Reactive]
        public bool AlertExportStatus { get; set; }


        [Reactive]
        public bool CowDataStatus { get; set; }


        [Reactive]
        public string AppServiceSubStatesHeader { get; set; }
        [Reactive]
        public ICollection<IDashboardViewModel.StatusViewModel> AppServiceSubStates { get; set; }
        #endregion


        #region ViewModel 
        /// <summary>
        /// The command parameter is the menu item that was clicked.
        /// </summary>
        public ReactiveCommand<DashboardItems, Unit> DashboardMenuItemClickedCommand { get; }
        #endregion

        #region ViewModela
        /// <summary>
        /// Required by IActivatableViewModel. The WhenActivated call in the constructor attaches
        /// Initialize to this activator.
        /// </summary>
        public ViewModelActivator Activator { get; private set; }
        #endregion


        #region Init
        public ModuleServiceDetector ModuleServiceDetector { get; }

        public RoutingState Router
        {
            get;
        }

        public ReactiveCommand<Unit, Unit> GoBack
        {
            get;
        }
        public string UrlPathSegment
        {
            get
            {
                // Fixed route segment that identifies this view model to the ReactiveUI router.
                return "Dashboard";
            }
        }
        public IScreen HostScreen { get; }
        #endregion

        /// <summary>
        /// Only stores dependencies and wires the command. No polling starts until the view
        /// activates.
        /// </summary>
        public DashboardViewModel(IScreen screen, ServiceMonitoring serviceMonitoring, ModuleServiceDetector moduleServiceDetector)
        {
            HostScreen = screen;
            _serviceMonitoring = serviceMonitoring;
            ListModuleStates = serviceMonitoring.ListModuleStates;
            ModuleServiceDetector = moduleServiceDetector;
            Activator = new ViewModelActivator();
            DashboardMenuItemClickedCommand = ReactiveCommand.Create<DashboardItems>(HandleDashboardMenuItemClicked);
            // Initialize runs on each activation rather than here, and its subscriptions are
            // disposed on deactivation.
            this.WhenActivated(Initialize);
        }


        /// <summary>
        /// Acts as a toggle. With SensorNetwork selected, clicking SensorNetwork again gives None
        /// and hides the detail list, while clicking Drafting switches straight to Drafting.
        /// </summary>
        private void HandleDashboardMenuItemClicked(DashboardItems obj)
        {

            if (obj == SelectedMenuItem)
            {
                SelectedMenuItem = DashboardItems.None;
                return;
            }

            SelectedMenuItem = obj;
        }

        private void Initialize(CompositeDisposable disposables)
        {

            // Timer with a zero due time fires at once and then every period. ObserveOn moves each
            // tick to the UI thread so the property setters raise notifications there.
            IDisposable d1 = Observable.Timer(TimeSpan.Zero, TimeSpan.FromSeconds(0.30)).ObserveOn(RxApp.MainThreadScheduler).Subscribe(_ =>
            {
                UpdateServiceStates();
            });

            // SelectMany does not wait for the previous call to finish. If a monitoring call takes
            // longer than its period, the next tick starts another call alongside it.
            IDisposable d2 = Observable.Timer(TimeSpan.Zero, TimeSpan.FromMinutes(5)).ObserveOn(RxApp.MainThreadScheduler).SelectMany((_) => MonitorService_CoreStates()).Subscribe();
            // The detector flags are read inside the lambda, so each tick uses their current
            // values rather than those at activation.
            IDisposable d3 = Observable.Timer(TimeSpan.Zero, TimeSpan.FromSeconds(5)).ObserveOn(RxApp.MainThreadScheduler).SelectMany((_) => MonitorService_CoordinatorStates(ModuleServiceDetector.SensorNetworkVisible, ModuleServiceDetector.SensorNetworkEnabled)).Subscribe();
            IDisposable d4 = Observable.Timer(TimeSpan.Zero, TimeSpan.FromSeconds(5)).ObserveOn(RxApp.MainThreadScheduler).SelectMany((_) => MonitorService_DraftingStates(ModuleServiceDetector.DraftingVisible)).Subscribe();
            IDisposable d5 = Observable.Timer(TimeSpan.Zero, TimeSpan.FromSeconds(5)).ObserveOn(RxApp.MainThreadScheduler).SelectMany((_) => MonitorService_AlertExportStates(ModuleServiceDetector.AlertExportVisible)).Subscribe();
            IDisposable d6 = Observable.Timer(TimeSpan.Zero, TimeSpan.FromSeconds(5)).ObserveOn(RxApp.MainThreadScheduler).SelectMany((_) => MonitorService_CowDataStates(ModuleServiceDetector.CowDataInterfaceVisible)).Subscribe();


            // Handing every subscription to the activation's CompositeDisposable stops all six
            // timers when the view deactivates. A later activation creates a fresh set.
            disposables.Add(d1);
            disposables.Add(d2);
            disposables.Add(d3);
            disposables.Add(d4);
            disposables.Add(d5);
            disposables.Add(d6);

        }

    }
}
