using System;
using ManagementInterface.Hosting.AppServices.Internal;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;

namespace ManagementInterface.Hosting.AppServices
{
	public static class HostBuilderAppServicesExtensions
	{
		/// <summary>
		/// Keeps a single running copy: a later start notifies the first one over a named pipe and stops.
		/// </summary>
		public static IHostBuilder ConfigureSingleInstanceNamedPipe(this IHostBuilder hostBuilder, Action<INamedPipeBuilder> configureAction)
		{
			var namedPipeBuilder = new NamedPipeBuilder();
			configureAction(namedPipeBuilder);

			return hostBuilder.ConfigureServices((_, services) =>
			{
				services.AddSingleton<INamedPipeBuilder>(namedPipeBuilder);
				services.AddHostedService<NamedPipeLifetimeService>();
			});
		}
	}
}
