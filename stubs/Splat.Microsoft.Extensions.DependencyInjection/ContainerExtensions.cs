// Stands in for Splat.Microsoft.Extensions.DependencyInjection's container extensions.
using System;
using Microsoft.Extensions.DependencyInjection;

namespace Splat.Microsoft.Extensions.DependencyInjection
{
    public static class ContainerExtensions
    {
        /// <summary>
        /// Points Splat's Locator at the service collection, so Splat and ReactiveUI register into it.
        /// </summary>
        public static void UseMicrosoftDependencyResolver(this IServiceCollection services)
        {
            Locator.SetLocator(new MicrosoftDependencyResolver(services));
        }

        /// <summary>
        /// Makes Splat's Locator resolve from the built provider. A new resolver is set without the resolver-changed
        /// callbacks, which would register into a provider that is already built.
        /// </summary>
        public static void UseMicrosoftDependencyResolver(this IServiceProvider provider)
        {
            if (Locator.GetLocator() is MicrosoftDependencyResolver resolver)
            {
                resolver.UpdateContainer(provider);
                return;
            }

            using (Locator.SuppressResolverCallbackChangedNotifications())
            {
                Locator.SetLocator(new MicrosoftDependencyResolver(provider));
            }
        }
    }
}
