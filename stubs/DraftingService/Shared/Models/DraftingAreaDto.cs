// Stand-in for the drafting service's shared models: a drafting area the exports refer to by id.
namespace DraftingService.Shared.Models
{
    public class DraftingAreaDto
    {
        public int Id { get; set; }

        public string Name { get; set; } = "";
    }
}
