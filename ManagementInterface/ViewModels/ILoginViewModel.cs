/*
 * Login form contract: account number and master username inputs, an error message and a login
 * command.
 */
using ReactiveUI;
using System.Reactive;

namespace ManagementInterface.ViewModels
{
	public interface ILoginViewModel : IRoutableViewModel
	{
		string CompanyAccountNumber { get; set; }

		string ErrorMessage { get; set; }

		ReactiveCommand<Unit, Unit> LoginCommand { get; }

		string MasterUsername { get; set; }
	}
}
