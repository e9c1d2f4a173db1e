/*
 * Tracks login state by calling an auth API and publishing the results through observables that
 * always hold a current value. The constructor seeds a logged-out state, then feeds a start-up
 * signal, a 60-second timer, hub connections and hub change notices into one reload command on the
 * UI scheduler. ReloadAuthStatus fetches the application identifier, then the login, and pushes
 * the results into the subjects. Login and Logout only call the API and never touch the subjects,
 * so their effect shows up after the next reload.
 */
using System;
using System.Net;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using DraftingService.Shared.Models;
using Microsoft.Extensions.Logging;
using Refit;
using ReactiveUI;

namespace ManagementInterface.Services
{
    public class AuthenticationService : ReactiveObject, IAuthenticationService
    {
        private readonly ILogger<AuthenticationService> _logger;
        private readonly IAuthApiClient _authApiClient;
        private readonly IAuthHubClientService _authHubClientService;
        /// <summary>
        /// Private subjects receive updates; public members expose them through AsObservable, so
        /// callers cannot push values themselves.
        /// </summary>
        private readonly ReplaySubject<bool> _userIsLoggedInSubject;
        private readonly ReplaySubject<string> _masterUsernameSubject;
        private readonly ReplaySubject<string> _companyAccountNumberSubject;
        private readonly ReplaySubject<string> _applicationIdentifierSubject;

        public IObservable<bool> UserIsLoggedIn { get; }
        public IObservable<string> MasterUsername { get; }
        public IObservable<string> CompanyAccountNumber { get; }
        public IObservable<string> ApplicationIdentifier { get; }
        public ReactiveCommand<Unit, Unit> ReloadStatusCommand { get; }

        public AuthenticationService(
            ILogger<AuthenticationService> logger,
            IAuthApiClient authApiClient,
            IAuthHubClientService authHubClientService)
        {
            _logger = logger;
            _authApiClient = authApiClient;
            _authHubClientService = authHubClientService;

            // Each subject replays its latest value, so late subscribers see the current status at
            // once.
            _userIsLoggedInSubject = new ReplaySubject<bool>(1);
            _masterUsernameSubject = new ReplaySubject<string>(1);
            _companyAccountNumberSubject = new ReplaySubject<string>(1);
            _applicationIdentifierSubject = new ReplaySubject<string>(1);

            // Seeds a logged-out, empty state so subscribers have a value before the first reload
            // completes.
            _userIsLoggedInSubject.OnNext(false);
            _masterUsernameSubject.OnNext(null);
            _companyAccountNumberSubject.OnNext(null);
            _applicationIdentifierSubject.OnNext(null);

            UserIsLoggedIn = _userIsLoggedInSubject.AsObservable();
            MasterUsername = _masterUsernameSubject.AsObservable();
            CompanyAccountNumber = _companyAccountNumberSubject.AsObservable();
            ApplicationIdentifier = _applicationIdentifierSubject.AsObservable();

            // A ReactiveCommand cannot execute while it is already running, and InvokeCommand
            // skips triggers while the command cannot execute, so overlapping reloads from the
            // timer and the hub are dropped rather than queued.
            ReloadStatusCommand = ReactiveCommand.CreateFromTask(async () => await ReloadAuthStatus());
            // Without this handler an exception in the command would be rethrown to the default
            // handler.
            ReloadStatusCommand.ThrownExceptions
                .Subscribe(ex => { logger.LogError(ex, "Error during execution of ReloadStatusCommand"); });

            // Reloads once at start, every 60 seconds, whenever the hub connects, and on each
            // change notice; ObserveOn keeps subject updates on the UI thread.
            Observable
                .Merge(
                    Observable.Return(Unit.Default),
                    Observable.Interval(TimeSpan.FromSeconds(60)).Select(_ => Unit.Default),
                    authHubClientService.Connected,
                    authHubClientService.AuthenticationChanged)
                .ObserveOn(RxApp.MainThreadScheduler)
                .InvokeCommand(ReloadStatusCommand);
        }

        public async Task Login(string masterUsername, string companyAccountNumber)
        {
            try
            {
                // Only validation failures are rewrapped; network errors and other API exceptions
                // reach the caller unchanged.
                await _authApiClient.PostLogin(new AuthLoginDto
                {
                    MasterUsername = masterUsername,
                    CompanyAccountNumber = companyAccountNumber,
                });
            }
            catch (ValidationApiException e)
            {
                // Validation errors are rethrown with only the server's detail text so callers can
                // show it directly.
                throw new Exception(e.Content.Detail);
            }
        }

        public async Task ReloadAuthStatus()
        {
            // The application identifier is fetched separately so its failure does not block the
            // login status update.
            try
            {
                var applicationIdentifier = await _authApiClient.GetApplicationIdentifier();
                _applicationIdentifierSubject.OnNext(applicationIdentifier.ApplicationIdentifier);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(ex, "Failed to retrieve application identifier");
            }

            try
            {
                // The user name and account number are pushed before the flag, so by the time
                // UserIsLoggedIn emits true, both subjects already replay the new values.
                var login = await _authApiClient.GetLogin();
                _masterUsernameSubject.OnNext(login.MasterUsername);
                _companyAccountNumberSubject.OnNext(login.CompanyAccountNumber);
                _userIsLoggedInSubject.OnNext(true);
            }
            catch (ApiException ex)
            when (ex.StatusCode == HttpStatusCode.NotFound)
            {
                _masterUsernameSubject.OnNext(null);
                _companyAccountNumberSubject.OnNext(null);
                _userIsLoggedInSubject.OnNext(false);
            }
            catch (Exception ex)
            {
                // Any other failure, such as a timeout or a server error, only logs and leaves the
                // previous values in place, so a transient error does not flip the state to logged
                // out.
                _logger.LogWarning(ex, "Failed to retrieve login");
            }
        }

        public async Task Logout()
        {
            try
            {
                // A successful delete does not clear the subjects; they keep the old user until a
                // reload receives the 404 from GetLogin.
                await _authApiClient.DeleteLogin();
            }
            catch (ValidationApiException e)
            {
                // Uses the same rewrapping as Login, so callers can show the server's detail text
                // as the exception message.
                throw new Exception(e.Content.Detail);
            }
        }
    }
}
