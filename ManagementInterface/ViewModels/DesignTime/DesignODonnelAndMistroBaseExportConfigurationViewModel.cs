/*
 * Fills the shared base export configuration view model with a sample configuration that has a new
 * Guid and a fixed export folder.
 */
using System;
using DraftingService.Shared.Export;

namespace ManagementInterface.ViewModels.DesignTime
{
    // ReSharper disable once UnusedType.Global
    internal class DesignODonnelAndMistroBaseExportConfigurationViewModel : ODonnelAndMistroBaseExportConfigurationViewModel
    {
        public DesignODonnelAndMistroBaseExportConfigurationViewModel()
        {
            Configuration = new ODonnelExportConfiguration
            {
                Id = Guid.NewGuid(),
                ExportFolder = @"c:\CowManager"
            };
        }
    }
}
