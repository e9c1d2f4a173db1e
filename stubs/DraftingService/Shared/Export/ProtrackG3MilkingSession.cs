// Stand-in for the drafting service's shared export model: the milking sessions of a day.
namespace DraftingService.Shared.Export
{
    public enum ProtrackG3MilkingSession
    {
        Morning,
        Afternoon,
        Evening
    }
}
