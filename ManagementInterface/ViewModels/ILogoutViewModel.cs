/*
 * Describes a routable view model that shows both login names, holds a settable error message and
 * offers logout.
 */
using System.Reactive;
using ReactiveUI;

namespace ManagementInterface.ViewModels
{
    public interface ILogoutViewModel : IRoutableViewModel
    {
        string CompanyAccountNumber { get; }
        string ErrorMessage { get; set; }
        ReactiveCommand<Unit, Unit> LogoutCommand { get; }
        string MasterUsername { get; }
    }
}
