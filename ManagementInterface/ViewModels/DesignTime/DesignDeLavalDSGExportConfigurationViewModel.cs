/*
 * Fills the base export configuration view model with a sample configuration. The only value set
 * is a new Guid, drawn for each instance.
 */
using System;
using DraftingService.Shared.Export;

namespace ManagementInterface.ViewModels.DesignTime
{
    // ReSharper disable once UnusedType.Global
    internal class DesignDeLavalDSGExportConfigurationViewModel : DeLavalDSGExportConfigurationViewModel
    {
        public DesignDeLavalDSGExportConfigurationViewModel()
        {
            Configuration = new DeLavalDSGExportConfiguration()
            {
                Id = Guid.NewGuid()
            };
        }
    }
}
