/*
 * Shows the signed-in master username and company account number and offers logout or re-login.
 * While activated, it mirrors the authentication service's two streams into read-only properties
 * and drops those subscriptions on deactivation. Both commands call the service and turn failures
 * into ErrorMessage instead of letting the command fault. Relogin logs out first, then logs back
 * in with the mirrored values.
 */
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ManagementInterface.Services;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using Splat;

namespace ManagementInterface.ViewModels
{
    public class LogoutViewModel : ReactiveObject, ILogoutViewModel, IActivatableViewModel
    {
        private readonly IAuthenticationService _authenticationService;

        public LogoutViewModel(
            IScreen screen,
            IAuthenticationService authenticationService)
        {
            HostScreen = screen;
            _authenticationService = authenticationService;

            LogoutCommand = ReactiveCommand.CreateFromTask(
                async () => await Logout());
            
            ReloginCommand = ReactiveCommand.CreateFromTask(
                async () => await Relogin());

            // Until the first activation and the first emissions, MasterUsername and
            // CompanyAccountNumber stay null, and Relogin would pass those nulls to Login.
            this.WhenActivated(d =>
            {
                _authenticationService.MasterUsername
                    .ToPropertyEx(this, x => x.MasterUsername)
                    .DisposeWith(d);
                
                _authenticationService.CompanyAccountNumber
                    .ToPropertyEx(this, x => x.CompanyAccountNumber)
                    .DisposeWith(d);
            });
        }

        public string UrlPathSegment => "Logout";

        public IScreen HostScreen { get; }
        public ReactiveCommand<Unit, Unit> LogoutCommand { get; }
        public ReactiveCommand<Unit, Unit> ReloginCommand { get; }

        [Reactive] public string ErrorMessage { get; set; }
        [ObservableAsProperty] public string MasterUsername { get; }
        [ObservableAsProperty] public string CompanyAccountNumber { get; }

        public ViewModelActivator Activator { get; } = new ViewModelActivator();

        private async Task Logout()
        {
            try
            {
                await _authenticationService.Logout();
            }
            catch (Exception e)
            {
                // Logout shows the exception's own text, unlike Relogin, which shows a fixed
                // message.
                ErrorMessage = e.Message;
            }
        }

        private async Task Relogin()
        {
            try
            {
                await _authenticationService.Logout();
                // The credentials are the values last mirrored from the service, read after the
                // logout has finished.
                await _authenticationService.Login(MasterUsername, CompanyAccountNumber);
            }
            catch (Exception)
            {
                // If Logout succeeds and Login then throws, the session stays logged out and only
                // this message reports it.
                ErrorMessage = "Failed to login. Check credentials and/or internet connection";
            }
        }
    }
}
