// Stand-in for the maker's shared library: the base registrations every program adds.
using Microsoft.Extensions.DependencyInjection;

namespace BradaRio.Shared
{
    public static class BradaRioSharedServiceCollectionExtensions
    {
        /// <summary>
        /// Adds options and logging, which the shared clients and services depend on.
        /// </summary>
        public static IServiceCollection AddBradaRioShared(this IServiceCollection services)
        {
            services.AddOptions();
            services.AddLogging();
            return services;
        }
    }
}
