/*
 * Plain mutable INamedPipeBuilder whose auto-properties start null or false;
 * NamedPipeLifetimeService reads these options in StartAsync, so set them before the host starts.
 */
using System;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace ManagementInterface.Hosting.AppServices.Internal
{
	internal class NamedPipeBuilder : INamedPipeBuilder
	{
		public string? NamedPipeId { get; set; }

		public bool IsGlobal { get; set; }

		public Action<IHostEnvironment, ILogger>? WhenNotFirstInstance { get; set; }

		public Action<IServiceProvider, IHostEnvironment, ILogger>? WhenOtherInstanceStarted { get; set; }
	}
}
