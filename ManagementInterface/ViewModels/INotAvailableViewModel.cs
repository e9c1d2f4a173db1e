/*
 * Routable view model contract with no members of its own.
 */
using ReactiveUI;

namespace ManagementInterface.ViewModels
{
	public interface INotAvailableViewModel : IRoutableViewModel
	{
	}
}
