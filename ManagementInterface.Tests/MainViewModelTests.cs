using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ManagementInterface.Services;
using ManagementInterface.Tests.Support;
using ManagementInterface.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using ReactiveUI;
using Xunit;

namespace ManagementInterface.Tests
{
    public class MainViewModelTests
    {
        /// <summary>
        /// Entries of a module whose service is down and the dashboard before login do nothing,
        /// the sensor-network header only toggles its submenu, an answering module's entry navigates
        /// and is selected; Register follows the login and the uptime hub connection.
        /// </summary>
        [Fact]
        public async Task MenuEntriesFollowModuleStateAndLogin()
        {
            await using var backEnd = await BackEnd.StartAsync(data => data["modules"]["drafting"] = false);
            using var host = ProgramServices.Build();
            var main = host.Services.GetRequiredService<MainViewModel>();
            main.Activator.Activate();
            var login = main.Router.GetCurrentViewModel();
            await Eventually.True(() => main.ModuleServiceDetector.AlertExportEnabled && main.RegisterEnabled, "alert export and uptime hub answer");
            Assert.True(main.RegisterVisible);

            foreach (var item in new[] { MenuItems.DraftingExport, MenuItems.Dashboard, MenuItems.SensorNetwork })
            {
                await main.MenuItemClickedCommand.Execute(item);
                Assert.Same(login, main.Router.GetCurrentViewModel());
                Assert.Equal(MenuItems.Register, main.SelectedMenuItem);
            }
            Assert.False(main.SensorNetworkMenuIsOpen);

            await main.MenuItemClickedCommand.Execute(MenuItems.AlertExport);
            Assert.IsAssignableFrom<IAlertExportViewModel>(main.Router.GetCurrentViewModel());
            Assert.Equal(MenuItems.AlertExport, main.SelectedMenuItem);

            await host.Services.GetRequiredService<IAuthenticationService>().Login("farmer", "100200");
            await Eventually.True(() => !main.RegisterVisible, "register hidden after login");
            Assert.IsAssignableFrom<IAlertExportViewModel>(main.Router.GetCurrentViewModel());
            await main.MenuItemClickedCommand.Execute(MenuItems.Dashboard);
            Assert.IsAssignableFrom<IDashboardViewModel>(main.Router.GetCurrentViewModel());

            await backEnd.DisposeAsync();
            await Eventually.True(() => !main.RegisterEnabled, "register disabled once the uptime hub closes");
        }

        /// <summary>
        /// Once stopped, the uptime hub connection stays closed past its restart delay and its
        /// 10 s retry, so Register stays disabled; starting it again enables Register.
        /// </summary>
        [Fact]
        public async Task StoppedUptimeHubStaysClosedUntilStarted()
        {
            await using var backEnd = await BackEnd.StartAsync();
            using var host = ProgramServices.Build();
            var main = host.Services.GetRequiredService<MainViewModel>();
            var uptimeHub = host.Services.GetRequiredService<TickHubClientService>();
            main.Activator.Activate();
            await Eventually.True(() => main.RegisterEnabled, "uptime hub connected");

            await uptimeHub.StopCommand.Execute();
            await Eventually.True(() => !main.RegisterEnabled, "register disabled once the uptime hub stops");
            await Task.Delay(TimeSpan.FromSeconds(11));
            Assert.False(main.RegisterEnabled);

            await uptimeHub.StartCommand.Execute();
            await Eventually.True(() => main.RegisterEnabled, "uptime hub connected again");
        }
    }
}
