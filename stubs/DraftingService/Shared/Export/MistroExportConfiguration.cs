// Stand-in for the drafting service's shared export model: the Mistro export.
namespace DraftingService.Shared.Export
{
    public class MistroExportConfiguration : BasicExportConfiguration
    {
        public MistroExportConfiguration()
        {
            ExportType = "MistroExport";
        }

        public string? ExportFolder { get; set; }

        public bool OncePerAlertEnabled { get; set; }
    }
}
