/*
 * Acts as the application shell. It owns the navigation stack, drives the menu and tracks which
 * menu entry is highlighted. On activation it shows the login view, binds registration visibility
 * and enablement and the application identifier to service streams, and moves to the dashboard
 * once a login is observed. Menu clicks go through one handler that checks module availability
 * before resetting navigation to the chosen view. SelectedMenuItem is shared state that the click
 * handler, the login reaction and the current-view watcher all write, and the login reaction also
 * reads it.
 */
using ManagementInterface.Services;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace ManagementInterface.ViewModels
{
    public class MainViewModel : ReactiveObject, IScreen, IActivatableViewModel, IMainViewModel
    {
        private readonly ILogger<MainViewModel> _logger;
        private readonly IServiceProvider _provider;

        public RoutingState Router { get; }

        public ViewModelActivator Activator { get; }
        /// <summary>
        /// Exposes the router's own back command, so going back uses the same navigation stack that
        /// the menu resets.
        /// </summary>
        public ReactiveCommand<Unit, IRoutableViewModel> GoBack { get; }
        public ReactiveCommand<MenuItems, Unit> MenuItemClickedCommand { get; }
        public ReactiveCommand<Unit, Unit> HelpClickedCommand { get; }

        [Reactive]
        public bool SensorNetworkMenuIsOpen { get; set; }

        [ObservableAsProperty]
        public string ApplicationIdentifier { get; }


        [Reactive]
        public MenuItems SelectedMenuItem { get; private set; }

        [ObservableAsProperty]
        public bool RegisterVisible { get; }

        [ObservableAsProperty]
        public bool RegisterEnabled { get; }

        public ModuleServiceDetector ModuleServiceDetector { get; }

        public MainViewModel(ILogger<MainViewModel> logger, IServiceProvider provider, IAuthenticationService authenticationService, ModuleServiceDetector moduleServiceDetector, TickHubClientService coreServiceUptimeHubClientService)
        {
            // Starts on Register because activation always shows the login view first.
            SelectedMenuItem = MenuItems.Register;

            _logger = logger;
            _provider = provider;

            this.ModuleServiceDetector = moduleServiceDetector;

            Activator = new ViewModelActivator();
            Router = new RoutingState();
            GoBack = Router.NavigateBack;
            MenuItemClickedCommand = ReactiveCommand.Create<MenuItems>(HandleMenuItemClicked);
            HelpClickedCommand = ReactiveCommand.Create(() => { });
            // The sensor network submenu starts expanded. Clicking its entry only toggles this
            // flag.
            SensorNetworkMenuIsOpen = true;


            this.WhenActivated(d =>
            {
                // Every activation resets the stack to a fresh login view from the container.
                // Subscribe is needed because a ReactiveCommand's Execute observable only runs
                // once it is subscribed.
                Router.NavigateAndReset.Execute(_provider.GetRequiredService<ILoginViewModel>()).Subscribe();

                d(Router.CurrentViewModel.Subscribe(HighLightCurrentView));

                // Registration is visible only while no user is logged in. Observing on the main
                // thread keeps UI-bound property changes off background threads.
                d(authenticationService.UserIsLoggedIn.ObserveOn(RxApp.MainThreadScheduler).Select(b => !b).DistinctUntilChanged().ToPropertyEx(this, x => x.RegisterVisible));
                // Enables the Register menu entry only while the hub client reports a connection.
                // Repeated identical states are dropped.
                d(coreServiceUptimeHubClientService.Connected.ObserveOn(RxApp.MainThreadScheduler).DistinctUntilChanged().ToPropertyEx(this, x => x.RegisterEnabled));
                d(authenticationService.ApplicationIdentifier.ToPropertyEx(this, x => x.ApplicationIdentifier));

                // DistinctUntilChanged makes UserLoggedIn react only to real changes in login
                // state, not to repeated values.
                d(authenticationService.UserIsLoggedIn
                    .ObserveOn(RxApp.MainThreadScheduler)
                    .DistinctUntilChanged()
                    .Subscribe(UserLoggedIn));
            });
        }

        /// <summary>
        /// Moves to the dashboard only if the user is logged in, registration is hidden and
        /// Register is still selected. For example, when a login turns the state from false to
        /// true, RegisterVisible becomes false and a Register selection switches to Dashboard. A
        /// user who has already picked Settings stays there.
        /// </summary>
        private void UserLoggedIn(bool loggedinUser)
        {
            //If user is logged in and set to register screen..
            if (loggedinUser && !this.RegisterVisible && SelectedMenuItem == MenuItems.Register)
            {
                this.SelectedMenuItem = MenuItems.Dashboard;
                this.Router.NavigateAndReset.Execute(_provider.GetRequiredService<IDashboardViewModel>()).Subscribe();
            }
        }

        /// <summary>
        /// Only a dashboard view changes the highlight, so views reached by back navigation or by
        /// the login reaction still select Dashboard. Any other view leaves SelectedMenuItem
        /// unchanged.
        /// </summary>
        private void HighLightCurrentView(IRoutableViewModel obj)
        {
            if (obj is IDashboardViewModel)
            {
                this.SelectedMenuItem = MenuItems.Dashboard;
            }
        }

        /// <summary>
        /// Each navigating case sets SelectedMenuItem only when its module check passes, so
        /// clicking an unavailable entry changes neither the view nor the highlight.
        /// NavigateAndReset clears the back stack each time. Values not listed do nothing.
        /// </summary>
        private void HandleMenuItemClicked(MenuItems obj)
        {
            switch (obj)
            {
                case MenuItems.Dashboard:
                    if (this.ModuleServiceDetector.DashboardEnabled)
                    {
                        SelectedMenuItem = MenuItems.Dashboard;
                        Router.NavigateAndReset.Execute(_provider.GetRequiredService<IDashboardViewModel>()).Subscribe();
                    }
                    break;
                case MenuItems.Register:
                    // Register depends on the hub connection flag, not on RegisterVisible, so it
                    // can be clicked while hidden if the connection is up.
                    if (this.RegisterEnabled)
                    {
                        SelectedMenuItem = MenuItems.Register;
                        Router.NavigateAndReset.Execute(_provider.GetRequiredService<ILoginViewModel>()).Subscribe();
                    }
                    break;
                case MenuItems.SensorNetwork:
                    // SensorNetwork is a submenu header. It toggles expansion and does not
                    // navigate.
                    SensorNetworkMenuIsOpen = !SensorNetworkMenuIsOpen;
                    break;
                case MenuItems.DraftingExport:
                    if (this.ModuleServiceDetector.DraftingEnabled)
                    {
                        SelectedMenuItem = MenuItems.DraftingExport;
                        Router.NavigateAndReset.Execute(_provider.GetRequiredService<IDraftingExportsViewModel>()).Subscribe();
                    }
                    break;
                case MenuItems.AlertExport:
                    if (this.ModuleServiceDetector.AlertExportEnabled)
                    {
                        SelectedMenuItem = MenuItems.AlertExport;
                        Router.NavigateAndReset.Execute(_provider.GetRequiredService<IAlertExportViewModel>()).Subscribe();
                    }
                    break;
                // Coordinator, Routers and Sensors all depend on the same sensor network module
                // flag.
                case MenuItems.Coordinator:
                    if (this.ModuleServiceDetector.SensorNetworkEnabled)
                    {
                        SelectedMenuItem = MenuItems.Coordinator;
                        Router.NavigateAndReset.Execute(_provider.GetRequiredService<IConfigureCoordinatorsViewModel>()).Subscribe();
                    }
                    break;
                case MenuItems.Routers:
                    if (this.ModuleServiceDetector.SensorNetworkEnabled)
                    {
                        SelectedMenuItem = MenuItems.Routers;
                        Router.NavigateAndReset.Execute(_provider.GetRequiredService<IConfigureRoutersViewModel>()).Subscribe();
                    }
                    break;
                case MenuItems.Sensors:
                    if (this.ModuleServiceDetector.SensorNetworkEnabled)
                    {
                        SelectedMenuItem = MenuItems.Sensors;
                        Router.NavigateAndReset.Execute(_provider.GetRequiredService<ISensorsViewModel>()).Subscribe();
                    }
                    break;
                case MenuItems.CowDataInterface:
                    if (this.ModuleServiceDetector.CowDataInterfaceEnabled)
                    {
                        SelectedMenuItem = MenuItems.CowDataInterface;
                        Router.NavigateAndReset.Execute(_provider.GetRequiredService<ICowDataInterfaceViewModel>()).Subscribe();
                    }
                    break;
                // Settings and About have no availability check and always navigate.
                case MenuItems.Settings:
                    SelectedMenuItem = MenuItems.Settings;
                    Router.NavigateAndReset.Execute(_provider.GetRequiredService<ISettingsViewModel>()).Subscribe();
                    break;
                case MenuItems.About:
                    SelectedMenuItem = MenuItems.About;
                    Router.NavigateAndReset.Execute(_provider.GetRequiredService<IAboutViewModel>()).Subscribe();
                    break;
            }
        }
    }
}
