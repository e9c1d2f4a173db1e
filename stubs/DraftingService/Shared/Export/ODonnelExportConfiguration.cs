// Stand-in for the drafting service's shared export model: the ODonnel export.
namespace DraftingService.Shared.Export
{
    public class ODonnelExportConfiguration : BasicExportConfiguration
    {
        public ODonnelExportConfiguration()
        {
            ExportType = "ODonnelExport";
        }

        public string? ExportFolder { get; set; }

        public bool OncePerAlertEnabled { get; set; }
    }
}
