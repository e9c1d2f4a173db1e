// Stand-in for the drafting service's shared export model: the DeLaval DSG export.
using System.Collections.Generic;

namespace DraftingService.Shared.Export
{
    public class DeLavalDSGExportConfiguration : BasicExportConfiguration
    {
        public DeLavalDSGExportConfiguration()
        {
            ExportType = "DeLavalDSGExport";
        }

        public string? ExportFolder { get; set; }

        public bool OncePerAlertEnabled { get; set; }

        public List<BaseExportDirectionConfiguration> Directions { get; set; } = new();
    }
}
