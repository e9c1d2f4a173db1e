using ManagementInterface.ViewModels;
using ManagementInterface.Views;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using ReactiveUI;
using ReactiveUI.Wpf;
using Splat;
using Splat.Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Splat.Microsoft.Extensions.Logging;
using Hardcodet.Wpf.TaskbarNotification;

namespace ManagementInterface
{
    public static class ManagementInterfaceHostBuilderExtensions
    {
        public static IHostBuilder ConfigureReactiveUIForBradaRio(this IHostBuilder builder)
        {
            builder.ConfigureServices((hostContext, services) =>
            {
                // Configure dependency resolver for ReactiveUI
                services.UseMicrosoftDependencyResolver();
                // Locator now points at the Microsoft container registered above, so Splat and
                // ReactiveUI register their services into it.
                var resolver = Locator.CurrentMutable;
                resolver.InitializeSplat();
                resolver.InitializeReactiveUI();

                // Use Microsoft.Extensions.Logging based Splat ILogger implementation (uses Microsoft.Extension.Logging.ILogger)
                services.AddSingleton<ILogManager>(provider =>
                {
                    var loggerFactory = provider.GetRequiredService<ILoggerFactory>();
                    // Each Splat logger is named after the requesting type's full name and
                    // forwards to a Microsoft.Extensions.Logging logger from the shared factory.
                    return new FuncLogManager(type => new WrappingFullLogger(new MicrosoftExtensionsLoggingLogger(loggerFactory.CreateLogger(type.ToString()))));
                });

                // Ensure we don't generate a new ActivatationForViewFetcher on demand (leading to redundant initialization of many large resource).
                // This will ensure we get use the same one each time. As this object should be completely reusable, it can always be a singleton. 
                services.AddSingleton<IActivationForViewFetcher, Views.ActivationForViewFetcher>();
            });

            // Returns the same builder so calls can be chained; the services are registered only
            // when the host is built.
            return builder;
        }
    }
}
