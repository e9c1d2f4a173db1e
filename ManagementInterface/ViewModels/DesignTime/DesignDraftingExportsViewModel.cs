/*
 * Provides fixed sample data for the drafting exports list in the designer. One export entry is
 * built with relative times, a dummy configuration and one direction. Every command is created
 * from an empty action, so buttons are enabled but change nothing. Both selection properties start
 * null, so the detail pane shows nothing until a row is selected.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using DraftingService.Shared.Export;
using DraftingService.Shared.Models;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace ManagementInterface.ViewModels.DesignTime
{
    // ReSharper disable once UnusedType.Global
    internal class DesignDraftingExportsViewModel : ReactiveObject, IDraftingExportsViewModel
    {
        /// <summary>
        /// The initializer runs for each new instance, so the times and the Guid are computed when
        /// the designer builds the object.
        /// </summary>
        public ICollection<DraftingExportDto> Exports { get; } = new List<DraftingExportDto>
        {
            new DraftingExportDto
            {
                // The last export is set 1 minute before creation and the next one 4 minutes after
                // it. The preview therefore always shows a recent past run and an upcoming run.
                LastExportMoment = DateTimeOffset.Now.AddMinutes(-1),
                NextExportMoment = DateTimeOffset.Now.AddMinutes(4),
                Configuration = new DummyExportConfiguration()
                {
                    Id = Guid.NewGuid(),
                    ExportFolder = "c:\\Temp",
                    Directions = new List<BaseExportDirectionConfiguration>
                    {
                        new DeLavalDSGExportDirectionConfiguration
                        {
                            // A derived direction type is stored in the list of base direction
                            // configurations, so the list can hold different direction kinds.
                            AreaId = 123,
                        }
                    },
                }
            }
        };
        /// <summary>
        /// Every command here wraps an empty action, so it completes at once and emits Unit without
        /// side effects.
        /// </summary>
        public ReactiveCommand<Unit, Unit> ReloadCommand { get; } = ReactiveCommand.Create(() => { });
        public ReactiveCommand<Unit, Unit> AddDummyExportCommand { get; } = ReactiveCommand.Create(() => { });
        public ReactiveCommand<Unit, Unit> AddProtrackG1ExportCommand { get; } = ReactiveCommand.Create(() => { });
        public ReactiveCommand<Unit, Unit> AddProtrackG2ExportCommand { get; } = ReactiveCommand.Create(() => { });
        public ReactiveCommand<Unit, Unit> AddProtrackG3ExportCommand { get; } = ReactiveCommand.Create(() => { });
        public ReactiveCommand<Unit, Unit> AddEvvazoGateExportCommand { get; } = ReactiveCommand.Create(() => { });
        public ReactiveCommand<Unit, Unit> AddDeLavalDSGExportCommand { get; } = ReactiveCommand.Create(() => { });
        public ReactiveCommand<Unit, Unit> AddODonnelExportCommand { get; } = ReactiveCommand.Create(() => { });
        public ReactiveCommand<Unit, Unit> AddMistroExportCommand { get; } = ReactiveCommand.Create(() => { });
        /// <summary>
        /// SaveCommand and DeleteCommand take the configuration as their parameter and ignore it.
        /// </summary>
        public ReactiveCommand<IExportConfiguration, Unit> SaveCommand { get; } = ReactiveCommand.Create<IExportConfiguration>(_ => { });
        public ReactiveCommand<IExportConfiguration, Unit> DeleteCommand { get; } = ReactiveCommand.Create<IExportConfiguration>(_ => { });
        public string UrlPathSegment => "DesignDraftingExport";
        public IScreen HostScreen => throw new System.NotImplementedException();
        public ViewModelActivator Activator => throw new NotImplementedException();
        public DraftingExportDto? SelectedExport { get; set; }
        /// <summary>
        /// This has no setter or initializer, so it stays null even when SelectedExport is set.
        /// </summary>
        public IDraftingExportConfigurationViewModel? SelectedExportConfigurationViewModel { get; }
    }
}
