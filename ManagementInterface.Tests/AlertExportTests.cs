using System.IO;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ManagementInterface.Tests.Support;
using ManagementInterface.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace ManagementInterface.Tests
{
    public class AlertExportTests
    {
        /// <summary>
        /// The stored settings show unsaved-state null; each change is posted and saved, an
        /// unsupported type is not; a new view model reads the changes back; the trigger exports.
        /// </summary>
        [Fact]
        public async Task SettingsArePostedReadBackAndTheTriggerExports()
        {
            var dir = Directory.CreateTempSubdirectory().FullName;
            try
            {
                await using var backEnd = await BackEnd.StartAsync();
                using var host = ProgramServices.Build();
                var vm = host.Services.GetRequiredService<IAlertExportViewModel>();
                vm.Activator.Activate();
                await Eventually.True(() => vm.ExportType == "Csv", "settings loaded");
                // The view model watches changes from just after the load, on another thread here.
                await Task.Delay(200);
                Assert.False(vm.Enabled);
                Assert.Equal("", vm.ExportDirectory);
                Assert.Equal(new[] { "Csv", "Xml" }, vm.SupportedExportTypes);
                Assert.Null(vm.IsSaved);

                vm.Enabled = true;
                await Eventually.True(() => vm.IsSaved == true, "enabled saved");
                vm.ExportDirectory = dir;
                vm.ExportType = "Xml";
                vm.ExportType = "Json";
                await Eventually.True(() => vm.IsSaved == false, "unsupported type refused");

                var reread = host.Services.GetRequiredService<IAlertExportViewModel>();
                reread.Activator.Activate();
                await Eventually.True(() => reread.ExportType == "Xml", "settings read back");
                Assert.True(reread.Enabled);
                Assert.Equal(dir, reread.ExportDirectory);

                await vm.ManualTriggerCommand.Execute();
                Assert.Single(Directory.GetFiles(dir));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
