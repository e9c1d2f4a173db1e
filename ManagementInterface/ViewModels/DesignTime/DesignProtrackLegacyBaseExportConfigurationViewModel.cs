/*
 * Fills the legacy export base view model with a sample configuration of the first-generation
 * export type, which has a new Guid and a fixed folder.
 */
using System;
using DraftingService.Shared.Export;

namespace ManagementInterface.ViewModels.DesignTime
{
    // ReSharper disable once UnusedType.Global
    internal class DesignProtrackLegacyBaseExportConfigurationViewModel : ProtrackLegacyBaseExportConfigurationViewModel
    {
        public DesignProtrackLegacyBaseExportConfigurationViewModel()
        {
            Configuration = new ProtrackG1ExportConfiguration
            {
                Id = Guid.NewGuid(),
                ExportFolder = @"c:\CowManager"
            };
        }
    }
}
