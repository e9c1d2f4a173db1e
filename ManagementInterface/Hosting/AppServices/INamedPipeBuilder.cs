/*
 * Options read by NamedPipeLifetimeService: the id names both its mutex and pipe, one callback
 * runs in a later instance, the other in the first.
 */
using Microsoft.Extensions.Hosting;
using System;

namespace ManagementInterface.Hosting.AppServices
{
	public interface INamedPipeBuilder
	{
		string? NamedPipeId { get; set; }

		bool IsGlobal { get; set; }

		Action<IHostEnvironment, Microsoft.Extensions.Logging.ILogger>? WhenNotFirstInstance { get; set; }

		Action<IServiceProvider, IHostEnvironment, Microsoft.Extensions.Logging.ILogger>? WhenOtherInstanceStarted { get; set; }
	}
}
