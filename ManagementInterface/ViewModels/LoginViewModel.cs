/*
 * Backs the login screen. It holds the username and account number the user edits and pre-fills
 * them from values the authentication service publishes. Its command checks the input, calls the
 * service to log in, and turns any failure into an error message. Pre-filling starts only on
 * activation. Service values go into hidden read-only properties, and watchers copy them into the
 * editable fields only while those fields are blank, so text the user has already typed is never
 * overwritten.
 */
using CoreService.Abstractions;
using ManagementInterface.Services;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace ManagementInterface.ViewModels
{
    public class LoginViewModel : ReactiveObject, IRoutableViewModel, IActivatableViewModel, ILoginViewModel
    {
        readonly IAuthenticationService _authenticationService;

        public string UrlPathSegment => "Login";

        public IScreen HostScreen { get; }

        /// <summary>
        /// Holds the latest username from the authentication service. It is only a source for
        /// pre-filling MasterUsername and is not edited directly.
        /// </summary>
        [ObservableAsProperty]
        string InitialMasterUsername { get; }


        [ObservableAsProperty]
        string InitialCompanyAccountNumber { get; }

        [Reactive]
        public string MasterUsername { get; set; }

        [Reactive]
        public string CompanyAccountNumber { get; set; }

        [Reactive]
        public string ErrorMessage { get; set; }


        public ReactiveCommand<Unit, Unit> LoginCommand { get; }

        public ViewModelActivator Activator { get; } = new ViewModelActivator();

        public LoginViewModel(IScreen screen, IAuthenticationService authenticationService, IServiceProvider serviceProvider)
        {
            this.HostScreen = screen;
            this._authenticationService = authenticationService;
            LoginCommand = ReactiveCommand.CreateFromTask(Login);

            // The watchers are set up before the service streams are bound, so the first service
            // value is already observed when it arrives. Everything is disposed on deactivation.
            this.WhenActivated(d =>
            {
                // The Where filter checks the current field, not the incoming value. For example,
                // if the service publishes "admin" while MasterUsername is empty, it becomes
                // "admin", but if the user has typed "bob" it stays "bob".
                d(this.WhenAnyValue(x => x.InitialMasterUsername).Where(_ => string.IsNullOrWhiteSpace(this.MasterUsername)).Subscribe(x => this.MasterUsername = x));
                d(this.WhenAnyValue(x => x.InitialCompanyAccountNumber).Where(_ => string.IsNullOrWhiteSpace(this.CompanyAccountNumber)).Subscribe(x => this.CompanyAccountNumber = x));


                d(_authenticationService.MasterUsername.ToPropertyEx(this, x => x.InitialMasterUsername));
                d(_authenticationService.CompanyAccountNumber.ToPropertyEx(this, x => x.InitialCompanyAccountNumber));

            });

        }

        private async Task Login()
        {
            // Clearing first means a successful retry leaves no stale error behind.
            ErrorMessage = "";

            // Whitespace-only input such as "  " counts as missing, so no login call is made.
            if (string.IsNullOrWhiteSpace(MasterUsername) || string.IsNullOrWhiteSpace(CompanyAccountNumber))
            {
                ErrorMessage = Messages.PleaseProvideUserNameAndAccountNumber;
                return;
            }

            try
            {
                // Resuming on the captured context keeps the ErrorMessage assignment in the catch
                // on the same context the command started from.
                await _authenticationService.Login(this.MasterUsername, this.CompanyAccountNumber).ConfigureAwait(true);
            }
            catch (Exception)
            {
                ErrorMessage = Messages.FailedToLoginCheckCredentialsAndOrInternetConnection;
            }
        }
    }
}
