// Stand-in for the maker's shared modules library: registers the installed-modules provider.
using BradaRio.Shared.Modules.Services;
using CoreService.Abstractions;
using Microsoft.Extensions.DependencyInjection;

namespace BradaRio.Shared.Modules
{
    public static class BradaRioSharedModulesServiceCollectionExtensions
    {
        public static IServiceCollection AddBradaRioSharedModules(this IServiceCollection services)
        {
            services.AddSingleton<IInstalledModulesProvider, InstalledModulesProvider>();
            return services;
        }
    }
}
