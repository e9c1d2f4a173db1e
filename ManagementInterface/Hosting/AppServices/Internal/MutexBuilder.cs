/*
 * Plain mutable IMutexBuilder; auto-properties without initializers, so the id and callback start
 * null and IsGlobal false.
 */
using System;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace ManagementInterface.Hosting.AppServices.Internal
{
	internal class MutexBuilder : IMutexBuilder
	{
		public string? MutexId { get; set; }

		public bool IsGlobal { get; set; }

		public Action<IHostEnvironment, ILogger>? WhenNotFirstInstance { get; set; }
	}
}
