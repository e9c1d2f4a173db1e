// Stand-in for the maker's shared gRPC library: client registration on Grpc.Net.ClientFactory.
using System;
using Microsoft.Extensions.DependencyInjection;

namespace BradaRio.Shared.Grpc
{
    public static class BradaRioGrpcServiceCollectionExtensions
    {
        /// <summary>
        /// Registers a gRPC client of type TClient for the service at address; the client is named
        /// after the caller and its type.
        /// </summary>
        public static IServiceCollection AddBradaRioGrpcClient<TClient>(this IServiceCollection services, string address, string caller)
            where TClient : class
        {
            services.AddGrpcClient<TClient>($"{caller}:{typeof(TClient).FullName}", options => options.Address = new Uri(address));
            return services;
        }
    }
}
