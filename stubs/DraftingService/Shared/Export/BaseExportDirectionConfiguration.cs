// Stand-in for the drafting service's shared export model: a drafting direction.
namespace DraftingService.Shared.Export
{
    /// <summary>
    /// The drafting area (DraftingAreaDto.Id) animals are sent to in this direction.
    /// </summary>
    public class BaseExportDirectionConfiguration
    {
        public int AreaId { get; set; }
    }
}
