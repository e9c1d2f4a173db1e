/*
 * Checks the about view model against an in-memory installed-modules configuration and the test
 * back end. It covers module order and versions, the placeholder login fields, the split
 * application identifier, and the update after a login through the authentication service. The
 * installed-modules provider is registered when the host is built, so the view model reads the
 * versions given here rather than any others.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BradaRio.Shared.Modules.Services;
using CoreService.Abstractions;
using ManagementInterface.Services;
using ManagementInterface.Tests.Support;
using ManagementInterface.ViewModels;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace ManagementInterface.Tests
{
    public class AboutTests
    {
        /// <summary>
        /// Every known module in its order with its installed version (null when not
        /// installed), "-" for user and account until a login fills them, and the application
        /// identifier split into its 32 and 4 character parts.
        /// </summary>
        [Fact]
        public async Task AboutShowsModulesUserAndApplicationId()
        {
            // The keys are listed in a different order from the expected module list, so the order
            // asserted later comes from the view model and not from this dictionary; the
            // coordinator service has no key, which is why its version is expected to be null.
            var installed = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
            {
                ["InstalledModules:CowDataService"] = "1.4.0",
                ["InstalledModules:CoreService"] = "2.0.1",
                ["InstalledModules:ManagementInterface"] = "1.0.0",
                ["InstalledModules:DraftingService"] = "3.2.0",
                ["InstalledModules:AlertExportService"] = "1.1.0",
            }).Build();
            await using var backEnd = await BackEnd.StartAsync();
            using var host = ProgramServices.Build(s => s.AddSingleton<IInstalledModulesProvider>(new InstalledModulesProvider(installed)));
            var about = host.Services.GetRequiredService<IAboutViewModel>();
            about.Activator.Activate();
            // The cast reaches MasterUsername and CompanyAccountNumber, which the test reads only
            // from the concrete class.
            var aboutVm = (AboutViewModel)about;
            // Loading runs asynchronously after activation, so the test polls until both the
            // module list and the second identifier part are set before asserting.
            await Eventually.True(() => about.Modules != null && about.AppIdSecond != null, "modules and application identifier");

            Assert.Equal(
                new[] { Messages.Coreservice, Messages.ManagementInterface, Messages.DraftingExports, Messages.AlertExport, Messages.CoordinatorService, Messages.CowDataService },
                about.Modules.Select(m => m.Name));
            // Version?.ToString() turns the missing coordinator version into null, matching its
            // fifth place in the expected list.
            Assert.Equal(new[] { "2.0.1", "1.0.0", "3.2.0", "1.1.0", null, "1.4.0" }, about.Modules.Select(m => m.Version?.ToString()));
            Assert.Equal("-", aboutVm.MasterUsername);
            Assert.Equal("-", aboutVm.CompanyAccountNumber);

            Assert.Equal("3f2b8c1e-5d4a-4e6f-9a7b-1c2d3e4f", about.AppIdFirst);
            Assert.Equal("5a6b", about.AppIdSecond);

            // The fields are filled asynchronously after the login completes, so they are polled
            // rather than asserted at once.
            await host.Services.GetRequiredService<IAuthenticationService>().Login("manager", "100201");
            await Eventually.True(() => aboutVm.MasterUsername == "manager" && aboutVm.CompanyAccountNumber == "100201", "login shown");
        }
    }
}
