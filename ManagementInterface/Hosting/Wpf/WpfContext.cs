using System.Windows;
using System.Windows.Threading;

namespace ManagementInterface.Hosting.Wpf
{
	internal class WpfContext : IWpfContext
	{
		public bool IsLifetimeLinked { get; set; }

		public bool IsRunning { get; set; }

		public ShutdownMode ShutdownMode { get; set; } = ShutdownMode.OnLastWindowClose;

		public Application WpfApplication { get; set; }

		/// <summary>
		/// Null until the WPF thread has created the application.
		/// </summary>
		public Dispatcher Dispatcher => WpfApplication?.Dispatcher;
	}
}
