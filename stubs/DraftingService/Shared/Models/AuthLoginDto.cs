// Stand-in for the drafting service's shared models: the stored login.
namespace DraftingService.Shared.Models
{
    public class AuthLoginDto
    {
        public string? MasterUsername { get; set; }

        public string? CompanyAccountNumber { get; set; }
    }
}
