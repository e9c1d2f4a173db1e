// Stand-in for the drafting service's shared models: the application's identifier.
namespace DraftingService.Shared.Models
{
    public class AuthApplicationIdentifierResponse
    {
        public string? ApplicationIdentifier { get; set; }
    }
}
