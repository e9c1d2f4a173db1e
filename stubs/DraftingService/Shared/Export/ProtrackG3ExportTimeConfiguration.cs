// Stand-in for the drafting service's shared export model: a drafting time of the Protrack G3 export.
namespace DraftingService.Shared.Export
{
    /// <summary>
    /// Links a drafting time (DraftingTimeDto.Id) to a milking session.
    /// </summary>
    public class ProtrackG3ExportTimeConfiguration
    {
        public int TimeId { get; set; }

        public ProtrackG3MilkingSession MilkingSession { get; set; }
    }
}
