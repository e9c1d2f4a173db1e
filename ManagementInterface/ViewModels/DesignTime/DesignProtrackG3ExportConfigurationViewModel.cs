/*
 * Fills the export configuration view model with a sample: left and right directions for areas 123
 * and 124, and one time entry.
 */
using System;
using System.Collections.Generic;
using DraftingService.Shared.Export;

namespace ManagementInterface.ViewModels.DesignTime
{
    // ReSharper disable once UnusedType.Global
    internal class DesignProtrackG3ExportConfigurationViewModel : ProtrackG3ExportConfigurationViewModel
    {
        public DesignProtrackG3ExportConfigurationViewModel()
        {
            Configuration = new ProtrackG3ExportConfiguration
            {
                Id = Guid.NewGuid(),
                Left = new BaseExportDirectionConfiguration { AreaId = 123 },
                Right = new BaseExportDirectionConfiguration { AreaId = 124 },
                Times = new List<ProtrackG3ExportTimeConfiguration>
                {
                    new ProtrackG3ExportTimeConfiguration
                    {
                        // This single time entry links time id 23 to the morning milking session,
                        // so the time list shows one row.
                        TimeId = 23,
                        MilkingSession = ProtrackG3MilkingSession.Morning
                    }
                }
            };
        }
    }
}
