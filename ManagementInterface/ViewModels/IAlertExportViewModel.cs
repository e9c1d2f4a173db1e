/*
 * View model contract mirroring the alert export API's settings, with a nullable saved state and a
 * command for the manual trigger.
 */
using AlertExportClient.Client;
using System.Reactive;
using ReactiveUI;

namespace ManagementInterface.ViewModels
{
	public interface IAlertExportViewModel : IRoutableViewModel, IActivatableViewModel
	{
		bool Enabled { get; set; }

		string ExportDirectory { get; set; }

		string ExportType { get; set; }

		string[] SupportedExportTypes { get; }

		bool? IsSaved { get; }

		ReactiveCommand<Unit, Unit> ManualTriggerCommand { get; }
	}
}
