// Stand-in for the drafting service's shared export model: the Protrack G3 export.
using System.Collections.Generic;

namespace DraftingService.Shared.Export
{
    public class ProtrackG3ExportConfiguration : BasicExportConfiguration
    {
        public ProtrackG3ExportConfiguration()
        {
            ExportType = "ProtrackG3Export";
        }

        public bool OncePerAlertEnabled { get; set; }

        public BaseExportDirectionConfiguration Left { get; set; } = new();

        public BaseExportDirectionConfiguration Right { get; set; } = new();

        public List<ProtrackG3ExportTimeConfiguration> Times { get; set; } = new();
    }
}
