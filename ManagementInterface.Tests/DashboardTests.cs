/*
 * Starts the back end with the cow data module switched off and waits for the module detector to
 * see at least one running module. It then checks the dashboard view model before and after a
 * login. Each phase resolves its own view model and disposes that view model's activation at the
 * end of its block. The Statuses helper joins a status list into one comma-separated string so
 * that one comparison covers every entry, and it keeps null as null while no details are shown.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ManagementInterface.Services;
using ManagementInterface.Tests.Support;
using ManagementInterface.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace ManagementInterface.Tests
{
    public class DashboardTests
    {
        /// <summary>
        /// The core states come from the core status (user access only after login), a clicked
        /// module shows its detail list until clicked again, and a module whose service is down
        /// shows Error and a false overall state.
        /// </summary>
        [Fact]
        public async Task DashboardShowsCoreAndModuleStates()
        {
            // Setting cowData to false keeps that module's service from answering, which gives the
            // Error states checked for the cow data details.
            await using var backEnd = await BackEnd.StartAsync(data => data["modules"]["cowData"] = false);
            using var host = ProgramServices.Build();
            var detector = host.Services.GetRequiredService<ModuleServiceDetector>();
            // Waiting for a running module first keeps the dashboard from reading states before
            // any module has answered.
            await Eventually.True(() => detector.NrOfModulesRunning > 0, "modules answer");
            var dashboard = (DashboardViewModel)host.Services.GetRequiredService<IDashboardViewModel>();
            using (dashboard.Activator.Activate())
            {
                // Of the three core entries, the third is user access, which stays Error until a
                // login.
                await Eventually.True(() => Statuses(dashboard.CoreServiceStates) == "Ok,Ok,Error", "core states before login");
                Assert.Equal(ServiceMonitoring.GUI_Label_CoreItems, dashboard.CoreServiceStates.Select(s => s.Name));

                await dashboard.DashboardMenuItemClickedCommand.Execute(DashboardItems.Drafting);
                await Eventually.True(() => Statuses(dashboard.AppServiceSubStates) == "Ok,Ok" && dashboard.DraftingStatus, "drafting details");
                Assert.Equal(ServiceMonitoring.GUI_Label_Drafting, dashboard.AppServiceSubStatesHeader);
                // A second click on the already selected item sets the selection back to None and
                // clears the detail list and its header.
                await dashboard.DashboardMenuItemClickedCommand.Execute(DashboardItems.Drafting);
                Assert.Equal(DashboardItems.None, dashboard.SelectedMenuItem);
                await Eventually.True(() => dashboard.AppServiceSubStates == null && dashboard.AppServiceSubStatesHeader == null, "details cleared");

                await dashboard.DashboardMenuItemClickedCommand.Execute(DashboardItems.CowDataInterface);
                await Eventually.True(() => Statuses(dashboard.AppServiceSubStates) == "Error,Error", "cow data details");
                Assert.False(dashboard.CowDataStatus);
            }

            // The login happens after the first activation has ended, and a new view model is
            // resolved so its core states are read afresh; waiting for DashboardEnabled first
            // ensures the detector has seen the login.
            await host.Services.GetRequiredService<IAuthenticationService>().Login("farmer", "100200");
            await Eventually.True(() => detector.DashboardEnabled, "logged in");
            var afterLogin = (DashboardViewModel)host.Services.GetRequiredService<IDashboardViewModel>();
            using (afterLogin.Activator.Activate())
            {
                await Eventually.True(() => Statuses(afterLogin.CoreServiceStates) == "Ok,Ok,Ok", "core states after login");
            }
        }

        /// <summary>
        /// Returns null for a null list so the polls can compare against null while the details are
        /// hidden.
        /// </summary>
        private static string Statuses(IEnumerable<IDashboardViewModel.StatusViewModel> states) =>
            states == null ? null : string.Join(",", states.Select(s => s.Status));
    }
}
