/*
 * Configures the management user interface's dependency injection container. Shared platform
 * services, core clients and options are added first. Then come the shell objects that live for
 * the whole app: the application and main view models, the main window, service monitoring, the
 * service detectors and the hub clients. Next are Refit HTTP clients and gRPC clients for services
 * on fixed localhost ports. Last are transient view and view model pairs, with each view
 * registered as ReactiveUI IViewFor of its view model type, so resolving IViewFor for a view model
 * type from the container yields the matching view.
 */
using AlertExportClient.Client;
using CoordinatorService.Grpc;
using CoreService.Client;
using CowDataService.Grpc;
using BradaRio.Shared;
using BradaRio.Shared.Grpc;
using BradaRio.Shared.Modules;
using DraftingService.Grpc;
using ManagementInterface.Services;
using ManagementInterface.Utils;
using ManagementInterface.ViewModels;
using ManagementInterface.Views;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace ManagementInterface
{
    public static class ManagementInterfaceServiceCollectionExtensions
    {
        /// <summary>
        /// Adds all services and configurations required for a user interface application
        /// </summary>
        public static IServiceCollection AddManagementInterfaceServices(this IServiceCollection services)
        {
            // The shared platform and module registrations are added before the app-specific ones
            // below.
            services.AddBradaRioShared();
            services.AddBradaRioSharedModules();
            services.AddCoreServiceClients("ManagementInterface");
            // This overload registers a named options instance, so a consumer has to ask for
            // ManagementInterfaceOptions under the name "ManagementInterface" to get this
            // configuration instead of the unnamed default.
            services.AddOptions<ManagementInterfaceOptions>("ManagementInterface");

            services.AddSingleton<ApplicationViewModel>();

            services.AddSingleton<MainViewModel>();
            // The factory forwards IScreen to the MainViewModel singleton already registered, so
            // both resolve to one object. A plain AddSingleton<IScreen, MainViewModel>() would
            // build a second, separate main view model.
            services.AddSingleton<ReactiveUI.IScreen, MainViewModel>(x => x.GetRequiredService<MainViewModel>());
            services.AddSingleton<MainWindow>();
            // The window is forwarded the same way, so resolving the window directly or through
            // IViewFor<MainViewModel> gives the same instance.
            services.AddSingleton<ReactiveUI.IViewFor<MainViewModel>, MainWindow>(x => x.GetRequiredService<MainWindow>());
            services.AddSingleton<ServiceMonitoring>();

            // Each singleton here is created once per container and shared by every consumer that
            // injects it.
            services.AddSingleton<ModuleServiceDetector>();
            services.AddSingleton<CoordinatorServiceDetector>();
            services.AddSingleton<ProxyLoggerProvider>();
            services.AddSingleton<IAuthHubClientService, AuthHubClientService>();
            services.AddSingleton<IAuthenticationService, AuthenticationService>();
            services.AddSingleton<TickHubClientService>();

            // JObject results need the Newtonsoft serializer.
            var refitSettings = new Refit.RefitSettings(new Refit.NewtonsoftJsonContentSerializer());

            // The typed client gets its base address and a 10-second timeout here. AddTypedClient
            // then builds a Refit proxy over that configured HttpClient, so the interface's calls
            // use those settings.
            services.AddHttpClient<IAuthApiClient>(c =>
            {
                c.BaseAddress = new Uri("http://localhost:12000/api");
                c.Timeout = TimeSpan.FromSeconds(10);
            })
            .AddTypedClient(c => Refit.RestService.For<IAuthApiClient>(c, refitSettings));

            // Uses the same host, port and path prefix as the auth client, so both API interfaces
            // talk to one server.
            services.AddHttpClient<IDraftingApiClient>(c =>
            {
                c.BaseAddress = new Uri("http://localhost:12000/api");
                c.Timeout = TimeSpan.FromSeconds(10);
            })
            .AddTypedClient(c => Refit.RestService.For<IDraftingApiClient>(c, refitSettings));

            // The alert export API is reached on a separate port, 12002, with the same timeout and
            // serializer settings.
            services.AddHttpClient<IAlertExportApiClient>(c =>
            {
                c.BaseAddress = new Uri("http://localhost:12002/api");
                c.Timeout = TimeSpan.FromSeconds(10);
            })
            .AddTypedClient(c => Refit.RestService.For<IAlertExportApiClient>(c, refitSettings));

            // The coordinator, receiver, router, sensor, uptime and segmented network clients all
            // point at port 12103. Status, drafting, alert export and cow data each use their own
            // port, from 12100 to 12104. Every client is given the same "ManagementInterface"
            // string that the core clients receive.
            services.AddBradaRioGrpcClient<CoordinatorService.Grpc.CoordinatorService.CoordinatorServiceClient>("http://localhost:12103", "ManagementInterface");
            services.AddBradaRioGrpcClient<ReceiverService.ReceiverServiceClient>("http://localhost:12103", "ManagementInterface");
            services.AddBradaRioGrpcClient<RouterService.RouterServiceClient>("http://localhost:12103", "ManagementInterface");
            services.AddBradaRioGrpcClient<SensorService.SensorServiceClient>("http://localhost:12103", "ManagementInterface");
            services.AddBradaRioGrpcClient<UptimeService.UptimeServiceClient>("http://localhost:12103", "ManagementInterface");
            services.AddBradaRioGrpcClient<SegmentedNetworkService.SegmentedNetworkServiceClient>("http://localhost:12103", "ManagementInterface");
            services.AddBradaRioGrpcClient<CoreService.Grpc.StatusService.StatusServiceClient>("http://localhost:12101", "ManagementInterface");
            services.AddBradaRioGrpcClient<DraftingService.Grpc.DraftingService.DraftingServiceClient>("http://localhost:12100", "ManagementInterface");
            services.AddBradaRioGrpcClient<AlertExportService.Grpc.AlertExportService.AlertExportServiceClient>("http://localhost:12102", "ManagementInterface");
            services.AddBradaRioGrpcClient<CowDataService.Grpc.CowDataService.CowDataServiceClient>("http://localhost:12104", "ManagementInterface");

            // Transient registrations give a new instance on every resolve, so views and view
            // models below start with fresh state each time they are requested.
            services.AddTransient<Views.AppTaskbarIcon>();

            // Each page is registered as a pair. The view is keyed by its view model's type, and
            // the view model itself is registered so the container can construct it with its
            // dependencies.
            services.AddTransient<ReactiveUI.IViewFor<SecondaryViewModel>, SecondaryView>();
            services.AddTransient<SecondaryViewModel>();

            services.AddTransient<ReactiveUI.IViewFor<INotAvailableViewModel>, NotAvailableView>();
            services.AddTransient<INotAvailableViewModel, NotAvailableViewModel>();

            services.AddTransient<ReactiveUI.IViewFor<ILoginViewModel>, LoginView>();
            services.AddTransient<ILoginViewModel, LoginViewModel>();

            services.AddTransient<ReactiveUI.IViewFor<IDraftingExportsViewModel>, DraftingExportsView>();
            services.AddTransient<IDraftingExportsViewModel, DraftingExportsViewModel>();

            services.AddTransient<ReactiveUI.IViewFor<IAlertExportViewModel>, AlertExportView>();
            services.AddTransient<IAlertExportViewModel, AlertExportViewModel>();

            services.AddTransient<ReactiveUI.IViewFor<IAboutViewModel>, AboutView>();
            services.AddTransient<IAboutViewModel, AboutViewModel>();

            services.AddTransient<ReactiveUI.IViewFor<IDashboardViewModel>, DashboardView>();
            services.AddTransient<IDashboardViewModel, DashboardViewModel>();

            services.AddTransient<ReactiveUI.IViewFor<ICowDataInterfaceViewModel>, CowDataInterfaceView>();
            services.AddTransient<ICowDataInterfaceViewModel, CowDataInterfaceViewModel>();

            services.AddTransient<ReactiveUI.IViewFor<ISettingsViewModel>, SettingsView>();
            services.AddTransient<ISettingsViewModel, SettingsViewModel>();

            services.AddTransient<ReactiveUI.IViewFor<ISensorNetworkViewModel>, SensorNetworkView>();
            services.AddTransient<ISensorNetworkViewModel, SensorNetworkViewModel>();

            services.AddTransient<ReactiveUI.IViewFor<IConfigureCoordinatorsViewModel>, ConfigureCoordinatorsView>();
            services.AddTransient<IConfigureCoordinatorsViewModel, ConfigureCoordinatorsViewModel>();

            services.AddTransient<ReactiveUI.IViewFor<IConfigureRoutersViewModel>, ConfigureRoutersView>();
            services.AddTransient<IConfigureRoutersViewModel, ConfigureRoutersViewModel>();

            services.AddTransient<ReactiveUI.IViewFor<ISensorsViewModel>, SensorsView>();
            services.AddTransient<ISensorsViewModel, SensorsViewModel>();

            // The export configuration view models are registered by concrete class, with no
            // interface. Their views are therefore keyed by those exact classes, and a lookup has
            // to use the same concrete type.
            services.AddTransient<ReactiveUI.IViewFor<DummyExportConfigurationViewModel>, DummyExportConfigurationView>();
            services.AddTransient<DummyExportConfigurationViewModel>();

            services.AddTransient<ReactiveUI.IViewFor<ProtrackG1ExportConfigurationViewModel>, ProtrackG1ExportConfigurationView>();
            services.AddTransient<ProtrackG1ExportConfigurationViewModel>();

            services.AddTransient<ReactiveUI.IViewFor<ProtrackG2ExportConfigurationViewModel>, ProtrackG2ExportConfigurationView>();
            services.AddTransient<ProtrackG2ExportConfigurationViewModel>();

            services.AddTransient<ReactiveUI.IViewFor<ProtrackG3ExportConfigurationViewModel>, ProtrackG3ExportConfigurationView>();
            services.AddTransient<ProtrackG3ExportConfigurationViewModel>();

            services.AddTransient<ReactiveUI.IViewFor<EvvazoGateExportConfigurationViewModel>, EvvazoGateExportConfigurationView>();
            services.AddTransient<EvvazoGateExportConfigurationViewModel>();

            services.AddTransient<ReactiveUI.IViewFor<DeLavalDSGExportConfigurationViewModel>, DeLavalDSGExportConfigurationView>();
            services.AddTransient<DeLavalDSGExportConfigurationViewModel>();

            services.AddTransient<ReactiveUI.IViewFor<ODonnelExportConfigurationViewModel>, ODonnelExportConfigurationView>();
            services.AddTransient<ODonnelExportConfigurationViewModel>();

            services.AddTransient<ReactiveUI.IViewFor<MistroExportConfigurationViewModel>, MistroExportConfigurationView>();
            services.AddTransient<MistroExportConfigurationViewModel>();

            // Only the list item views are registered here, not their row and message view models.
            // Those view models have to come from somewhere other than this container, and only
            // their views are resolved from it.
            services.AddTransient<ReactiveUI.IViewFor<JoiningSensorRowViewModel>, SensorsListSensorItem>();
            services.AddTransient<ReactiveUI.IViewFor<SensorListMessageViewModel>, SensorsListMessageItemView>();

            // Returns the same collection it was given, so further registrations can be chained
            // onto this call.
            return services;
        }
    }
}
