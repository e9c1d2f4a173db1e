/*
 * Drives the cow data interface view model against the test back end. One test changes settings
 * one at a time and checks that each is stored, then reads them back through a second view model
 * instance. The other runs the manual upload dialog against a temporary export directory. The view
 * model is cast to its concrete class to reach IsChanged, SettingsAreSaved and the dialog members.
 */
using System;
using System.IO;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ManagementInterface.Tests.Support;
using ManagementInterface.ViewModels;
using ReactiveUI;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace ManagementInterface.Tests
{
    public class CowDataInterfaceTests
    {
        /// <summary>
        /// The stored settings, sources, versions and filter headers show; a changed version,
        /// source, filter, directory and the enabled flag are stored and read back by a new view
        /// model; an unknown version is refused.
        /// </summary>
        [Fact]
        public async Task SettingsAreStoredAndReadBack()
        {
            await using var backEnd = await BackEnd.StartAsync();
            using var host = ProgramServices.Build();
            var vm = (CowDataInterfaceViewModel)host.Services.GetRequiredService<ICowDataInterfaceViewModel>();
            vm.Activator.Activate();
            // A non-null EventFilter is taken as the sign that the stored settings have arrived.
            await Eventually.True(() => vm.EventFilter != null, "settings loaded");
            // The view model watches changes from just after the load, on another thread here.
            await Task.Delay(200);
            Assert.False(vm.CowDataExportEnabled);
            Assert.Equal(new[] { "Herd management", "Milking system" }, vm.SupportedExportTypes);
            Assert.Equal(new[] { "v1", "v2" }, vm.SupportedExportVersions);
            Assert.Equal(("Herd management", "v1", "Cow data files:", "cows*.csv", "Event files:", "events*.csv"),
                (vm.ExportType, vm.ExportVersion, vm.FileFilterHeader, vm.FileFilter, vm.EventFilterHeader, vm.EventFilter));
            // Null here means no change has been seen since the load, as distinct from false,
            // which follows a stored change.
            Assert.Null(vm.IsChanged);

            // Stored records that IsChanged went true while the change ran, then waits for it to
            // go false and for SettingsAreSaved to be true, so each call finishes its own store
            // before the next change starts.
            async Task Stored(Action change)
            {
                // The store may end before change() returns, so IsChanged is watched while it runs.
                var changed = false;
                // The subscription is disposed right after change(), so only a true raised by this
                // change counts.
                using (vm.WhenAnyValue(x => x.IsChanged).Where(c => c == true).Subscribe(_ => changed = true))
                {
                    change();
                }
                Assert.True(changed);
                await Eventually.True(() => vm.IsChanged == false, "change stored");
                Assert.True(vm.SettingsAreSaved);
            }
            await Stored(() => vm.ExportVersion = "v2");
            // Switching the version to v2 replaced both filters with that version's own patterns.
            Assert.Equal(("*.cow", "*.evt"), (vm.FileFilter, vm.EventFilter));
            await Stored(() => vm.ExportType = "Milking system");
            // Milking system offers only v1, so the version falls back to v1 and the file header
            // and filter switch to that type's values.
            Assert.Equal(new[] { "v1" }, vm.SupportedExportVersions);
            Assert.Equal(("v1", "Status file:", "status.txt"), (vm.ExportVersion, vm.FileFilterHeader, vm.FileFilter));
            await Stored(() => vm.FileFilter = "status*.txt");
            await Stored(() => vm.ExportDirectory = @"C:\Export");
            // The enabled flag is set without waiting; the reread below finds it stored while the
            // version is still v1, because the unknown v9 leaves SettingsAreSaved false and
            // IsChanged true.
            vm.CowDataExportEnabled = true;
            vm.ExportVersion = "v9";
            await Eventually.True(() => vm.SettingsAreSaved == false, "unknown version refused");
            Assert.True(vm.IsChanged);

            var reread = (CowDataInterfaceViewModel)host.Services.GetRequiredService<ICowDataInterfaceViewModel>();
            reread.Activator.Activate();
            await Eventually.True(() => reread.EventFilter != null, "settings read back");
            Assert.True(reread.CowDataExportEnabled);
            // The event filter comes from the stored settings for milking system v1; this test
            // never sets it.
            Assert.Equal(("Milking system", "v1", "status*.txt", "events.txt", @"C:\Export"),
                (reread.ExportType, reread.ExportVersion, reread.FileFilter, reread.EventFilter, reread.ExportDirectory));
        }

        /// <summary>
        /// Upload opens the confirmation; Ok fails without matching files in the directory and
        /// succeeds with them; Cancel closes it.
        /// </summary>
        [Fact]
        public async Task UploadReportsItsResult()
        {
            var dir = Directory.CreateTempSubdirectory().FullName;
            try
            {
                // The temporary directory becomes the stored export directory, so the upload looks
                // for files there.
                await using var backEnd = await BackEnd.StartAsync(data => data["cowData"]["settings"]["exportDirectory"] = dir);
                using var host = ProgramServices.Build();
                var vm = (CowDataInterfaceViewModel)host.Services.GetRequiredService<ICowDataInterfaceViewModel>();
                vm.Activator.Activate();
                await Eventually.True(() => vm.EventFilter != null, "settings loaded");

                await vm.ManualTriggerUploadCommand.Execute();
                Assert.True(vm.IsManualTriggerOpen);
                // The first Ok runs with the directory still empty, so the upload fails.
                await vm.ManualTriggerOkCommand.Execute();
                Assert.Equal(Messages.UploadFailedMessage, vm.ManualTriggerMessage);
                // An empty file whose name matches the cows*.csv filter seen in the stored
                // settings is enough for the second Ok to succeed.
                File.WriteAllText(Path.Combine(dir, "cows1.csv"), "");
                await vm.ManualTriggerOkCommand.Execute();
                Assert.Equal(Messages.UploadSuccessfulMessage, vm.ManualTriggerMessage);
                await vm.ManualTriggerCancelCommand.Execute();
                Assert.False(vm.IsManualTriggerOpen);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
