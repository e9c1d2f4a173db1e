/*
 * Contract for cow data export settings: supported types and versions, file and event filters each
 * paired with a header string, export directory and an enabled flag. IsChanged and
 * SettingsAreSaved are nullable, and the manual trigger is split into upload, OK and cancel
 * commands.
 */
using DynamicData;
using Microsoft.Extensions.Options;
using ReactiveUI;
using System.Reactive;
using System.Reactive.Linq;

namespace ManagementInterface.ViewModels
{
	public interface ICowDataInterfaceViewModel : IRoutableViewModel, IActivatableViewModel
	{
		string[] SupportedExportTypes { get; }

		string[] SupportedExportVersions { get; }

		string FileFilterHeader { get; set; }

		string FileFilter { get; set; }

		string EventFilterHeader { get; set; }

		string EventFilter { get; set; }

		string ExportDirectory { get; set; }

		bool? IsChanged { get; }

		bool? SettingsAreSaved { get; }

		bool CowDataExportEnabled { get; set; }

		ReactiveCommand<Unit, Unit> ManualTriggerUploadCommand { get; }
		ReactiveCommand<Unit, Unit> ManualTriggerOkCommand { get; }
		ReactiveCommand<Unit, Unit> ManualTriggerCancelCommand { get; }
	}
}
