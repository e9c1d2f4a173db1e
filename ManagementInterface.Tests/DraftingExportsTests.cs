/*
 * Works the drafting exports view model against a back end that starts with no exports, three
 * areas and two times. The test runs each add command once and selects every resulting export. It
 * checks that each selection gives an editor view model named after its export type, sharing the
 * parent's area and time lists and the export's configuration instance. It then saves a change to
 * the ProtrackG1 export and deletes that export.
 */
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using DraftingService.Shared.Export;
using ManagementInterface.Tests.Support;
using ManagementInterface.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace ManagementInterface.Tests
{
    public class DraftingExportsTests
    {
        /// <summary>
        /// The exports, areas and times load; each add command adds an export of its kind;
        /// selecting one gives its kind's editor; a save is read back and a delete removes it.
        /// </summary>
        [Fact]
        public async Task ExportsAreAddedEditedSavedAndDeleted()
        {
            await using var backEnd = await BackEnd.StartAsync();
            using var host = ProgramServices.Build();
            var vm = (DraftingExportsViewModel)host.Services.GetRequiredService<IDraftingExportsViewModel>();
            vm.Activator.Activate();
            // A non-null Times list is taken as the sign that exports, areas and times have all
            // loaded.
            await Eventually.True(() => vm.Times != null, "exports, areas and times loaded");
            Assert.Empty(vm.Exports);
            Assert.Equal(new[] { "Area 1", "Area 2", "Treatment pen" }, vm.Areas.Select(a => a.Name));
            Assert.Equal(2, vm.Times.Count);

            foreach (var add in new[] { vm.AddProtrackG1ExportCommand, vm.AddProtrackG2ExportCommand, vm.AddProtrackG3ExportCommand,
                         vm.AddEvvazoGateExportCommand, vm.AddDeLavalDSGExportCommand, vm.AddODonnelExportCommand, vm.AddMistroExportCommand })
            {
                await add.Execute();
            }
            // Order() sorts the types, so the check does not depend on the order in which the list
            // keeps its exports.
            Assert.Equal(new[] { "DeLavalDSGExport", "EvvazoGateExport", "MistroExport", "ODonnelExport", "ProtrackG1Export", "ProtrackG2Export", "ProtrackG3Export" },
                vm.Exports.Select(e => e.Configuration.ExportType).Order());
            foreach (var export in vm.Exports)
            {
                // The property is read by reflection because only some configuration classes have
                // it; ?. gives null where it is missing, which is expected only for the Evvazo
                // gate export, while every other new export starts with it true.
                var oncePerAlert = export.Configuration.GetType().GetProperty("OncePerAlertEnabled")?.GetValue(export.Configuration);
                Assert.Equal(export.Configuration is EvvazoGateExportConfiguration ? null : (object)true, oncePerAlert);
                vm.SelectedExport = export;
                var editor = vm.SelectedExportConfigurationViewModel;
                Assert.Equal(export.Configuration.ExportType + "ConfigurationViewModel", editor.GetType().Name);
                // Assert.Same requires the editors to receive the parent's own list instances, not
                // copies.
                Assert.Same(vm.Areas, editor.AvailableAreas);
                Assert.Same(vm.Times, editor.AvailableTimes);
                Assert.Same(export.Configuration, editor.Configuration);
            }

            var g1 = vm.Exports.Single(e => e.Configuration is ProtrackG1ExportConfiguration);
            vm.SelectedExport = g1;
            ((ProtrackG1ExportConfiguration)vm.SelectedExportConfigurationViewModel.Configuration).ExportFolder = @"C:\Drafting";
            await vm.SaveCommand.Execute(g1.Configuration);
            // After the save the selection is cleared and the count stays at seven, so the save
            // replaced the export rather than adding one.
            Assert.Null(vm.SelectedExport);
            Assert.Equal(7, vm.Exports.Count);
            Assert.Equal(@"C:\Drafting", vm.Exports.Select(e => e.Configuration).OfType<ProtrackG1ExportConfiguration>().Single().ExportFolder);

            await vm.DeleteCommand.Execute(g1.Configuration);
            Assert.Equal(6, vm.Exports.Count);
            // Removal is checked by Id rather than by reference, because the list read after the
            // save need not hold the same objects.
            Assert.DoesNotContain(vm.Exports, e => e.Configuration.Id == g1.Configuration.Id);
        }
    }
}
