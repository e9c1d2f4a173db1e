/*
 * Runs the WPF application on a background STA thread for the host's lifetime. StartAsync points
 * Splat at the container and starts RunWpf, which resolves the application, initializes every
 * IWpfService, shows the shells and runs the message loop. StopAsync asks the dispatcher to shut
 * down, then waits for _wpfEnded, which RunWpf completes when it leaves its loop. The shared
 * IWpfContext carries the shutdown mode, the lifetime link and the running flag between the two
 * threads.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Splat.Microsoft.Extensions.DependencyInjection;

namespace ManagementInterface.Hosting.Wpf
{
	/// <summary>
	/// Runs the WPF application on its own STA thread for as long as the host runs.
	/// </summary>
	internal class WpfHostedService<TApplication> : IHostedService where TApplication : Application
	{
		private readonly IServiceProvider _serviceProvider;
		private readonly IWpfContext _wpfContext;
		private readonly IHostApplicationLifetime _hostApplicationLifetime;
		/// <summary>
		/// RunWpf completes this in its finally block, whether the loop ended or setup threw, so
		/// StopAsync's wait can end.
		/// </summary>
		private readonly TaskCompletionSource _wpfEnded = new TaskCompletionSource();
		/// <summary>
		/// Stays null when StartAsync returned early; StopAsync then has nothing to end.
		/// </summary>
		private Thread _wpfThread;

		public WpfHostedService(IServiceProvider serviceProvider, IWpfContext wpfContext, IHostApplicationLifetime hostApplicationLifetime)
		{
			_serviceProvider = serviceProvider;
			_wpfContext = wpfContext;
			_hostApplicationLifetime = hostApplicationLifetime;
		}

		public Task StartAsync(CancellationToken cancellationToken)
		{
			// A copy that is already stopping (another one runs) shows no window.
			if (_hostApplicationLifetime.ApplicationStopping.IsCancellationRequested)
				return Task.CompletedTask;

			// Views are resolved through Splat, so it must use the built container first.
			_serviceProvider.UseMicrosoftDependencyResolver();

			// A background thread does not keep the process alive, and WPF windows need an STA
			// thread.
			_wpfThread = new Thread(RunWpf) { IsBackground = true, Name = "WPF" };
			_wpfThread.SetApartmentState(ApartmentState.STA);
			_wpfThread.Start();

			return Task.CompletedTask;
		}

		private void RunWpf()
		{
			try
			{
				var application = _serviceProvider.GetRequiredService<TApplication>();
				application.ShutdownMode = _wpfContext.ShutdownMode;
				_wpfContext.WpfApplication = application;

				foreach (var wpfService in _serviceProvider.GetServices<IWpfService>())
					wpfService.Initialize(application);

				foreach (var shell in _serviceProvider.GetServices<IWpfShell>().Cast<Window>())
				{
					// Only the first shell in resolution order becomes MainWindow; the others are
					// only shown.
					application.MainWindow ??= shell;
					shell.Show();
				}

				// IsRunning is true only around Run, so StopAsync posts Shutdown only while the
				// loop is there to process it.
				_wpfContext.IsRunning = true;
				application.Run();
				_wpfContext.IsRunning = false;
			}
			finally
			{
				_wpfEnded.TrySetResult();
			}

			if (_wpfContext.IsLifetimeLinked)
				_hostApplicationLifetime.StopApplication();
		}

		public Task StopAsync(CancellationToken cancellationToken)
		{
			if (_wpfThread == null)
				return Task.CompletedTask;

			if (_wpfContext.IsRunning)
				_wpfContext.Dispatcher.InvokeAsync(() => _wpfContext.WpfApplication.Shutdown());

			// Ends when RunWpf finishes, or throws OperationCanceledException when the host's stop
			// token is cancelled first.
			return _wpfEnded.Task.WaitAsync(cancellationToken);
		}
	}
}
