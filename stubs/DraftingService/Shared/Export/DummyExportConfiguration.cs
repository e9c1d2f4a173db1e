// Stand-in for the drafting service's shared export model: the test export.
using System.Collections.Generic;

namespace DraftingService.Shared.Export
{
    public class DummyExportConfiguration : BasicExportConfiguration
    {
        public DummyExportConfiguration()
        {
            ExportType = "DummyExport";
        }

        public string? ExportFolder { get; set; }

        public List<BaseExportDirectionConfiguration> Directions { get; set; } = new();
    }
}
