// Stand-in for the drafting service's shared export model: a direction of the DeLaval DSG export.
namespace DraftingService.Shared.Export
{
    public class DeLavalDSGExportDirectionConfiguration : BaseExportDirectionConfiguration
    {
    }
}
