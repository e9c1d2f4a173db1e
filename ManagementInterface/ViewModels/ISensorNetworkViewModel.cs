/*
 * Routable sensor network page contract exposing only a reload command.
 */
using System.Reactive;
using ReactiveUI;

namespace ManagementInterface.ViewModels
{
	public interface ISensorNetworkViewModel : IRoutableViewModel
	{
		ReactiveCommand<Unit, Unit> ReloadCommand { get; }
	}
}
