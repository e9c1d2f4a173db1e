/*
 * Declares HTTP calls, built by Refit from these attributes, that fetch the application identifier
 * and read, post and delete the login.
 */
using System.Threading.Tasks;
using DraftingService.Shared.Models;
using Refit;

namespace ManagementInterface.Services
{
    public interface IAuthApiClient
    {
        [Get("/auth/applicationIdentifier")]
        Task<AuthApplicationIdentifierResponse> GetApplicationIdentifier();

        [Get("/auth/login")]
        Task<AuthLoginDto> GetLogin();

        [Post("/auth/login")]
        Task PostLogin(AuthLoginDto dto);

        [Delete("/auth/login")]
        Task DeleteLogin();
    }
}
