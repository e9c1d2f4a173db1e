/*
 * Starts a WPF application inside a generic host, or, when launched with --openwebsite, only opens
 * a portal web page in the default browser and then exits. On that path, the environment value
 * read from the local-machine registry picks one of three portal addresses, falling back to the
 * production one. Otherwise the host is built, the thread cultures are set from the optional
 * uiculture setting, and the host runs until the WPF lifetime shuts it down. A single-instance
 * named pipe is also configured: a later launch logs a warning, and the running instance brings
 * its main window to the front.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using BradaRio.Shared.Hosting;
using BradaRio.Shared.Logging;
using ManagementInterface.Hosting.AppServices;
using ManagementInterface.Hosting.Wpf;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;

namespace ManagementInterface {
    public static class Program {
        [STAThread]
        public static async Task Main(string[] args) {
            // The browser path returns before any host is built, so no services, logging or
            // single-instance checks run for it.
            if (args.Contains("--openwebsite")) {
                // Each step uses ?. so a missing key leaves environment null, and the switch then
                // maps null to the default address.
                var registry = Registry.LocalMachine.OpenSubKey("SOFTWARE")?
                    .OpenSubKey("BradaRio")?
                    .OpenSubKey("FarmNetwork");
                var environment = registry?.GetValue("environment") as string;
                var url = environment switch {
                    "Test" => "https://sensor.test-farmportal.example/",
                    "Beta" => "https://sensor.beta-farmportal.example/",
                    _      => "https://sensor.farmportal.example/"
                };
                
                // Launch failures are swallowed, so the process simply ends without opening
                // anything.
                try {
                    // https://github.com/dotnet/docs/issues/16170
                    url = url.Replace("&", "^&");
                    // Going through cmd /c start opens the address with its default handler, and
                    // CreateNoWindow keeps the console window hidden.
                    System.Diagnostics.Process.Start(
                        new System.Diagnostics.ProcessStartInfo(@"cmd", $@"/c start {url}") {
                            CreateNoWindow = true
                        }
                    );
                }
                catch { }

                return;
            }

            var host = CreateHostBuilder(args).Build();
            
            // Setup culture (for missing translations)
            var configuration = host.Services.GetRequiredService<IConfiguration>();
            // uiculture is optional; a null or empty value leaves the thread cultures at their
            // defaults.
            var culture = configuration.GetValue<string>("uiculture");
            
            if(!string.IsNullOrEmpty(culture)) {
                // An unknown culture name makes CultureInfo throw; the exception is ignored so
                // startup continues with the default cultures.
                try {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
                }
                catch (Exception) { }
            }
            
            await host.RunAsync().ConfigureAwait(true);
        }

        /// <summary>
        /// The application name includes the current user name. With
        /// ShutdownMode.OnExplicitShutdown, closing windows does not end the application; it ends
        /// only when Shutdown is called explicitly.
        /// </summary>
        public static IHostBuilder CreateHostBuilder(string[] args)
            => new HostBuilder()
                .ConfigureHostBuilderForBradaRio("ManagementInterface_" + Environment.UserName, args)
                .ConfigureSingleInstanceNamedPipe(builder => {
                    // A fixed identifier that the running instance and any later launch must share
                    // in order to find each other.
                    builder.NamedPipeId = "{51BF42FF-E928-47BA-9D50-1280DCE0191F}";

                    builder.WhenNotFirstInstance = (hostingEnvironment, logger) => {
                        logger.LogWarning(
                            "Application {0} already running.",
                            hostingEnvironment.ApplicationName
                        );
                    };

                    // Runs in the already-running instance when another one starts. The work is
                    // marshalled onto the WPF dispatcher because windows may only be touched from
                    // their own thread; if no IWpfContext is registered, nothing happens.
                    builder.WhenOtherInstanceStarted = (serviceProvider, hostEnvironment, logger) => {
                        serviceProvider.GetService<IWpfContext>()?.Dispatcher?.Invoke(
                            () => {
                                // When the App has no main window yet, a MainWindow is resolved
                                // from the container instead.
                                var window = (Window)serviceProvider.GetRequiredService<App>().MainWindow ?? serviceProvider.GetRequiredService<MainWindow>();
                                window.Show();

                                // Show alone does not restore a minimized window, so its state is
                                // reset before Activate brings it forward.
                                if (window.WindowState == WindowState.Minimized)
                                    window.WindowState = WindowState.Normal;

                                window.Activate();
                            }
                        );
                    };
                })
                .ConfigureWpf<MainWindow, App>(null)
                .ConfigureReactiveUIForBradaRio()
                .ConfigureServices((_, services) => {
                    services.AddManagementInterfaceServices();
                    services.AddHostedService<AppDomainLoggerHostedService>();
                })
                .UseEnvironment(Environments.Development)
                .UseWpfLifetime(ShutdownMode.OnExplicitShutdown);
    }
}
