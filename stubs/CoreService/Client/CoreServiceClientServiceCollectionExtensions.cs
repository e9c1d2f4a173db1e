// Stand-in for the core service's client library: registers its REST clients.
using System;
using System.Net.Http;
using BradaRio.Shared.Api;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace CoreService.Client
{
    public static class CoreServiceClientServiceCollectionExtensions
    {
        /// <summary>
        /// Registers IProxySettingsService as one client of the core service's REST API; the
        /// HttpClient is named after the caller.
        /// </summary>
        public static IServiceCollection AddCoreServiceClients(this IServiceCollection services, string caller)
        {
            var name = $"{caller}:CoreService";
            services.AddHttpClient(name, c => c.BaseAddress = new Uri(ProxySettingsServiceClient.BaseAddress));
            services.AddSingleton<IProxySettingsService>(provider => new ProxySettingsServiceClient(
                provider.GetRequiredService<IHttpClientFactory>().CreateClient(name),
                provider.GetRequiredService<ILogger<ProxySettingsServiceClient>>()));
            return services;
        }
    }
}
