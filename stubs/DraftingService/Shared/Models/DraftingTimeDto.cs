// Stand-in for the drafting service's shared models: a drafting time the exports refer to by id.
namespace DraftingService.Shared.Models
{
    public class DraftingTimeDto
    {
        public int Id { get; set; }

        public string Name { get; set; } = "";
    }
}
