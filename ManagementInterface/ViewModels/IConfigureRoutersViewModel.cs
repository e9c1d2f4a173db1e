/*
 * Same shape as the coordinator contract, except its per-receiver command configures a router;
 * busy, error and errored-address state are exposed alongside.
 */
using CoordinatorService.Grpc;
using ReactiveUI;
using System.Collections.ObjectModel;
using System.Reactive;

namespace ManagementInterface.ViewModels
{
	public interface IConfigureRoutersViewModel : IRoutableViewModel, IActivatableViewModel
	{
		bool AnyCommandExecuting { get; }

		bool ConfigurationHasErrored { get; }

		ulong ErroredReceiverIeeeAddress { get; }

		ObservableCollection<ReceiverInfo> Receivers { get; }

		ReactiveCommand<Unit, Unit> ReloadDevicesCommand { get; }

		ReactiveCommand<ReceiverInfo, Unit> ConfigureRouterCommand { get; }
	}
}
