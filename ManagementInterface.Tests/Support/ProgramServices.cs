using System;
using AlertExportClient.Client;
using BradaRio.Shared;
using BradaRio.Shared.Grpc;
using BradaRio.Shared.Hosting;
using BradaRio.Shared.Modules;
using CoordinatorService.Grpc;
using CoreService.Client;
using ManagementInterface.Services;
using ManagementInterface.Utils;
using ManagementInterface.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace ManagementInterface.Tests.Support
{
    /// <summary>
    /// The program's services without its views: AddManagementInterfaceServices also names the
    /// WPF views, which this runtime cannot load, so its other registrations are repeated here.
    /// </summary>
    public static class ProgramServices
    {
        /// <summary>
        /// The change callback runs after every registration, so a service type it registers again
        /// wins when it is resolved singly, because the default container resolves the last
        /// registration.
        /// </summary>
        public static IHost Build(Action<IServiceCollection> change = null)
            => new HostBuilder()
                .ConfigureHostBuilderForBradaRio("ManagementInterface_Tests", Array.Empty<string>())
                .ConfigureServices((_, services) =>
                {
                    services.AddBradaRioShared();
                    services.AddBradaRioSharedModules();
                    services.AddCoreServiceClients("ManagementInterface");
                    services.AddOptions<ManagementInterfaceOptions>("ManagementInterface");
                    // MainViewModel is a singleton, so each test sees a single router and menu
                    // state per host.
                    services.AddSingleton<MainViewModel>();
                    // The factory hands IScreen the same MainViewModel instance. Mapping the type
                    // directly would create a second MainViewModel with its own router.
                    services.AddSingleton<ReactiveUI.IScreen, MainViewModel>(x => x.GetRequiredService<MainViewModel>());
                    services.AddSingleton<ServiceMonitoring>();
                    services.AddSingleton<ModuleServiceDetector>();
                    services.AddSingleton<CoordinatorServiceDetector>();
                    services.AddSingleton<ProxyLoggerProvider>();
                    services.AddSingleton<IAuthHubClientService, AuthHubClientService>();
                    services.AddSingleton<IAuthenticationService, AuthenticationService>();
                    services.AddSingleton<TickHubClientService>();

                    // A single Refit settings object with the Newtonsoft serializer is shared by
                    // all three API clients.
                    var refitSettings = new Refit.RefitSettings(new Refit.NewtonsoftJsonContentSerializer());
                    // Auth and drafting share the API base address on port 12000, and alert export
                    // uses 12002. The base addresses include the /api path.
                    services.AddHttpClient<IAuthApiClient>(c => c.BaseAddress = new Uri("http://localhost:12000/api"))
                        .AddTypedClient(c => Refit.RestService.For<IAuthApiClient>(c, refitSettings));
                    services.AddHttpClient<IDraftingApiClient>(c => c.BaseAddress = new Uri("http://localhost:12000/api"))
                        .AddTypedClient(c => Refit.RestService.For<IDraftingApiClient>(c, refitSettings));
                    services.AddHttpClient<IAlertExportApiClient>(c => c.BaseAddress = new Uri("http://localhost:12002/api"))
                        .AddTypedClient(c => Refit.RestService.For<IAlertExportApiClient>(c, refitSettings));

                    // The coordinator, receiver, router, sensor, uptime and segmentation clients
                    // all go to port 12103. Core status uses 12101, drafting 12100, alert export
                    // 12102 and cow data 12104.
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

                    // View models are transient: every resolve returns a new, inactive instance.
                    // This is why tests activate the one they resolve and can compare it with a
                    // fresh one from the same host.
                    services.AddTransient<ILoginViewModel, LoginViewModel>();
                    services.AddTransient<IDraftingExportsViewModel, DraftingExportsViewModel>();
                    services.AddTransient<IAlertExportViewModel, AlertExportViewModel>();
                    services.AddTransient<IAboutViewModel, AboutViewModel>();
                    services.AddTransient<IDashboardViewModel, DashboardViewModel>();
                    services.AddTransient<ICowDataInterfaceViewModel, CowDataInterfaceViewModel>();
                    services.AddTransient<ISettingsViewModel, SettingsViewModel>();
                    services.AddTransient<IConfigureCoordinatorsViewModel, ConfigureCoordinatorsViewModel>();
                    services.AddTransient<IConfigureRoutersViewModel, ConfigureRoutersViewModel>();
                    services.AddTransient<DummyExportConfigurationViewModel>();
                    services.AddTransient<ProtrackG1ExportConfigurationViewModel>();
                    services.AddTransient<ProtrackG2ExportConfigurationViewModel>();
                    services.AddTransient<ProtrackG3ExportConfigurationViewModel>();
                    services.AddTransient<EvvazoGateExportConfigurationViewModel>();
                    services.AddTransient<DeLavalDSGExportConfigurationViewModel>();
                    services.AddTransient<ODonnelExportConfigurationViewModel>();
                    services.AddTransient<MistroExportConfigurationViewModel>();
                    // The callback may be null. In that case the registrations above stay as they
                    // are.
                    change?.Invoke(services);
                })
                .Build();
    }
}
