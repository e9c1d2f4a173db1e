/*
 * Runs the login screen through the main view model, whose router starts on the login view model.
 * Three runs of LoginCommand give the empty-fields message, the unknown-account message, and then
 * a successful login. After that the test waits for the authentication observable and the router
 * to reach the dashboard.
 */
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ManagementInterface.Services;
using ManagementInterface.Tests.Support;
using ManagementInterface.ViewModels;
using ReactiveUI;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace ManagementInterface.Tests
{
    public class LoginTests
    {
        /// <summary>
        /// Empty fields and an unknown account each give their message; a good account logs in
        /// and the main view model moves from the login screen to the dashboard.
        /// </summary>
        [Fact]
        public async Task LoginShowsMessagesAndOpensTheDashboard()
        {
            await using var backEnd = await BackEnd.StartAsync();
            using var host = ProgramServices.Build();
            var main = host.Services.GetRequiredService<MainViewModel>();
            main.Activator.Activate();
            var login = Assert.IsAssignableFrom<ILoginViewModel>(main.Router.GetCurrentViewModel());
            var loggedIn = false;
            // The subscription keeps the latest login state, which changes asynchronously after a
            // successful login, so it is polled below.
            host.Services.GetRequiredService<IAuthenticationService>().UserIsLoggedIn.Subscribe(b => loggedIn = b);

            await login.LoginCommand.Execute();
            Assert.Equal(Messages.PleaseProvideUserNameAndAccountNumber, login.ErrorMessage);

            login.MasterUsername = "farmer";
            // The username is filled in, but this account number is unknown to the back end, so
            // the credentials message is shown instead of the empty-fields one.
            login.CompanyAccountNumber = "999";
            await login.LoginCommand.Execute();
            Assert.Equal(Messages.FailedToLoginCheckCredentialsAndOrInternetConnection, login.ErrorMessage);

            login.CompanyAccountNumber = "100200";
            await login.LoginCommand.Execute();
            // A successful login resets ErrorMessage to an empty string, not to null.
            Assert.Equal("", login.ErrorMessage);
            await Eventually.True(() => loggedIn, "logged in");
            await Eventually.True(() => main.Router.GetCurrentViewModel() is IDashboardViewModel, "dashboard shown");
            Assert.Equal(MenuItems.Dashboard, main.SelectedMenuItem);
        }
    }
}
