using System;
using System.Windows;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace ManagementInterface.Hosting.Wpf
{
	public static class HostBuilderWpfExtensions
	{
		private const string WpfContextKey = "WpfContext";

		/// <summary>
		/// Runs TApplication on a WPF thread of its own and shows TShell, both resolved from the container.
		/// </summary>
		public static IHostBuilder ConfigureWpf<TShell, TApplication>(this IHostBuilder hostBuilder, Action<IWpfContext>? configure)
			where TShell : Window, IWpfShell
			where TApplication : Application
		{
			var wpfContext = GetWpfContext(hostBuilder);
			configure?.Invoke(wpfContext);

			return hostBuilder.ConfigureServices((_, services) =>
			{
				services.AddSingleton<IWpfContext>(wpfContext);
				services.AddSingleton<TApplication>();
				services.AddSingleton<IWpfShell>(serviceProvider => serviceProvider.GetRequiredService<TShell>());
				services.AddHostedService<WpfHostedService<TApplication>>();
			});
		}

		/// <summary>
		/// Links the lifetimes: WPF ending stops the host, and stopping the host ends WPF.
		/// </summary>
		public static IHostBuilder UseWpfLifetime(this IHostBuilder hostBuilder, ShutdownMode shutdownMode)
		{
			var wpfContext = GetWpfContext(hostBuilder);
			wpfContext.ShutdownMode = shutdownMode;
			wpfContext.IsLifetimeLinked = true;

			return hostBuilder;
		}

		private static WpfContext GetWpfContext(IHostBuilder hostBuilder)
		{
			if (!hostBuilder.Properties.TryGetValue(WpfContextKey, out var wpfContext))
			{
				wpfContext = new WpfContext();
				hostBuilder.Properties[WpfContextKey] = wpfContext;
			}

			return (WpfContext)wpfContext;
		}
	}
}
