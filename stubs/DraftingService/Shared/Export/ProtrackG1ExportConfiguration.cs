// Stand-in for the drafting service's shared export model: the ProtrackG1 export.
namespace DraftingService.Shared.Export
{
    public class ProtrackG1ExportConfiguration : BasicExportConfiguration
    {
        public ProtrackG1ExportConfiguration()
        {
            ExportType = "ProtrackG1Export";
        }

        public string? ExportFolder { get; set; }

        public bool OncePerAlertEnabled { get; set; }
    }
}
