/*
 * Fills the dummy export configuration view model with sample data: a new Guid, a fixed folder and
 * one plain base direction.
 */
using System;
using System.Collections.Generic;
using DraftingService.Shared.Export;

namespace ManagementInterface.ViewModels.DesignTime
{
    // ReSharper disable once UnusedType.Global
    internal class DesignDummyExportConfigurationViewModel : DummyExportConfigurationViewModel
    {
        public DesignDummyExportConfigurationViewModel()
        {
            Configuration = new DummyExportConfiguration()
            {
                Id = Guid.NewGuid(),
                ExportFolder = "c:\\Temp",
                Directions = new List<BaseExportDirectionConfiguration>
                {
                    new BaseExportDirectionConfiguration
                    {
                        // The only value set on the direction is AreaId 123, so the other
                        // direction fields keep their defaults.
                        AreaId = 123,
                    }
                },
            };
        }
    }
}
