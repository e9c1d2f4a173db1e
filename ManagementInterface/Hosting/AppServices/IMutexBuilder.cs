/*
 * Settable mutex options: an id, a global flag and an optional callback taking environment and
 * logger.
 */
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using System;

namespace ManagementInterface.Hosting.AppServices
{
	public interface IMutexBuilder
	{
		string? MutexId { get; set; }

		bool IsGlobal { get; set; }

		Action<IHostEnvironment, ILogger>? WhenNotFirstInstance { get; set; }
	}
}
