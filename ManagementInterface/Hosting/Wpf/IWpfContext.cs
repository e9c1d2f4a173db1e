/*
 * Adds a WPF Application, its shutdown mode and a read-only Dispatcher to the UI context.
 */
using ManagementInterface.Hosting.UiThread;
using System.Windows;
using System.Windows.Threading;

namespace ManagementInterface.Hosting.Wpf
{
	public interface IWpfContext: IUiContext
	{
		ShutdownMode ShutdownMode { get; set; }
		Application WpfApplication { get; set; }
		Dispatcher Dispatcher { get;  }
	}
}
