// Stand-in for the drafting service's shared export model: the ProtrackG2 export.
namespace DraftingService.Shared.Export
{
    public class ProtrackG2ExportConfiguration : BasicExportConfiguration
    {
        public ProtrackG2ExportConfiguration()
        {
            ExportType = "ProtrackG2Export";
        }

        public string? ExportFolder { get; set; }

        public bool OncePerAlertEnabled { get; set; }
    }
}
