// Stand-in for the drafting service's shared export model: the Evvazo gate export.
namespace DraftingService.Shared.Export
{
    /// <summary>
    /// Drafts through a gate at an IP address, left or right.
    /// </summary>
    public class EvvazoGateExportConfiguration : BasicExportConfiguration
    {
        public EvvazoGateExportConfiguration()
        {
            ExportType = "EvvazoGateExport";
        }

        public string? IpAddress { get; set; }

        public BaseExportDirectionConfiguration Left { get; set; } = new();

        public BaseExportDirectionConfiguration Right { get; set; } = new();
    }
}
