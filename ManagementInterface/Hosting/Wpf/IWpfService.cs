/*
 * Contract for a service that is handed a WPF Application through Initialize.
 */
using System.Windows;

namespace ManagementInterface.Hosting.Wpf
{
	public interface IWpfService
	{
		void Initialize(Application application);
	}
}
