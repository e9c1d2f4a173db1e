/*
 * Routing screen contract with a back command yielding an IRoutableViewModel, and an application
 * identifier.
 */
using ReactiveUI;
using System.Reactive;

namespace ManagementInterface.ViewModels
{
	public interface IMainViewModel : IScreen
	{
		ReactiveCommand<Unit, IRoutableViewModel> GoBack { get; }

		public string ApplicationIdentifier { get; }
	}
}
