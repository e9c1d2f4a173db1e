/*
 * Only the process that locks the mutex at host start keeps running. A later process runs the
 * not-first callback, writes a fixed marker to the pipe and stops itself; the first serves the
 * pipe and runs the other-instance callback on that marker.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace ManagementInterface.Hosting.AppServices.Internal
{
	internal class NamedPipeLifetimeService : IHostedService
	{
		private readonly ILogger _logger;
		private readonly IHostEnvironment _hostEnvironment;
		private readonly IHostApplicationLifetime _hostApplicationLifetime;
		private readonly INamedPipeBuilder _namedPipeBuilder;
		private readonly IServiceProvider _serviceProvider;
		private ResourceMutex? _resourceMutex;
		private ResourceNamedPipe? _resourceNamedPipe;

		public NamedPipeLifetimeService(ILogger<NamedPipeLifetimeService> logger, IHostEnvironment hostEnvironment,
			IHostApplicationLifetime hostApplicationLifetime, IServiceProvider serviceProvider, INamedPipeBuilder namedPipeBuilder)
		{
			_logger = logger;
			_hostEnvironment = hostEnvironment;
			_hostApplicationLifetime = hostApplicationLifetime;
			_namedPipeBuilder = namedPipeBuilder;
			_serviceProvider = serviceProvider;
		}

		public Task StartAsync(CancellationToken cancellationToken)
		{
			// Created first because IsLocked decides the branch below; kept in a field so
			// OnStopping can dispose it.
			_resourceMutex = ResourceMutex.Create(null, _namedPipeBuilder.NamedPipeId, _hostEnvironment.ApplicationName, _namedPipeBuilder.IsGlobal);

			// Registered in both branches, so an instance that stops itself still disposes its
			// mutex.
			_hostApplicationLifetime.ApplicationStopping.Register(OnStopping);

			if (!_resourceMutex.IsLocked)
			{
				_namedPipeBuilder.WhenNotFirstInstance?.Invoke(_hostEnvironment, _logger);

				var sendingResourceNamedPipe = new ResourceNamedPipe(_namedPipeBuilder.NamedPipeId, _namedPipeBuilder.IsGlobal);

				// Tells the running instance about this one; the 300 passed as sendTimeout bounds
				// the wait for the other side.
				sendingResourceNamedPipe.Write(SecondInstanceStartedMessage, sendTimeout: 300);

				_logger.LogDebug("Application {0} already running, stopping application.", _hostEnvironment.ApplicationName);

				_hostApplicationLifetime.StopApplication();
			}
			else
			{
				_resourceNamedPipe = new ResourceNamedPipe(_namedPipeBuilder.NamedPipeId, _namedPipeBuilder.IsGlobal);

				_resourceNamedPipe.ReceiveString += HandleNamedPipeReceiveString;

				_resourceNamedPipe.StartServer();
			}

			return Task.CompletedTask;
		}

		/// <summary>
		/// Any string other than the marker is ignored.
		/// </summary>
		private void HandleNamedPipeReceiveString(string obj)
		{
			if (obj == SecondInstanceStartedMessage)
			{
				_namedPipeBuilder.WhenOtherInstanceStarted?.Invoke(_serviceProvider, _hostEnvironment, _logger);
			}
		}

		private void OnStopping()
		{
			_logger.LogInformation("OnStopping has been called, closing namedPipe.");

			_resourceNamedPipe?.StopServer();

			// The null-forgiving operator holds because this callback is only registered after
			// StartAsync assigns the mutex.
			_resourceMutex!.Dispose();
		}

		public Task StopAsync(CancellationToken cancellationToken)
		{
			return Task.CompletedTask;
		}

		/// <summary>
		/// Writer and reader compare against this same string, so changing it changes both sides.
		/// </summary>
		private static string SecondInstanceStartedMessage = "__SECOND_INSTANCE_STARTED_";
	}
}
