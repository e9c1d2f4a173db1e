// Stands in for Splat.Microsoft.Extensions.DependencyInjection's MicrosoftDependencyResolver.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Splat.Microsoft.Extensions.DependencyInjection
{
    /// <summary>
    /// A Splat resolver over Microsoft's container: registrations go into the service collection until the
    /// built provider is handed over, then everything resolves from that provider. A contract is a service key.
    /// </summary>
    public sealed class MicrosoftDependencyResolver : IDependencyResolver
    {
        private readonly IServiceCollection _services;
        private IServiceProvider _provider;
        private ServiceProvider _registeredSoFar;

        public MicrosoftDependencyResolver(IServiceCollection services)
        {
            _services = services;
        }

        public MicrosoftDependencyResolver(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// Until the provider is handed over, services resolve from one built of the registrations so far.
        /// </summary>
        private IServiceProvider Provider => _provider ?? (_registeredSoFar ??= _services.BuildServiceProvider());

        private IServiceCollection Services => _provider == null
            ? _services
            : throw new InvalidOperationException("The service provider is built; register before building it.");

        /// <summary>
        /// Hands over the built provider; no registrations are taken after this.
        /// </summary>
        public void UpdateContainer(IServiceProvider provider)
        {
            _provider = provider;
        }

        public object GetService(Type serviceType, string contract = null)
        {
            return contract == null ? Provider.GetService(serviceType) : Provider.GetKeyedService(serviceType, contract);
        }

        public IEnumerable<object> GetServices(Type serviceType, string contract = null)
        {
            return contract == null ? Provider.GetServices(serviceType) : Provider.GetKeyedServices(serviceType, contract);
        }

        public bool HasRegistration(Type serviceType, string contract = null)
        {
            return _provider == null
                ? _services.Any(d => d.ServiceType == serviceType && Equals(d.ServiceKey, contract))
                : _provider.GetRequiredService<IServiceProviderIsKeyedService>().IsKeyedService(serviceType, contract);
        }

        public void Register(Func<object> factory, Type serviceType, string contract = null)
        {
            if (contract == null)
            {
                Services.AddTransient(serviceType, _ => factory());
            }
            else
            {
                Services.AddKeyedTransient(serviceType, contract, (_, _) => factory());
            }

            _registeredSoFar = null;
        }

        public void UnregisterCurrent(Type serviceType, string contract = null)
        {
            var last = Services.LastOrDefault(d => d.ServiceType == serviceType && Equals(d.ServiceKey, contract));
            if (last != null)
            {
                Services.Remove(last);
                _registeredSoFar = null;
            }
        }

        public void UnregisterAll(Type serviceType, string contract = null)
        {
            if (contract == null)
            {
                Services.RemoveAll(serviceType);
            }
            else
            {
                Services.RemoveAllKeyed(serviceType, contract);
            }

            _registeredSoFar = null;
        }

        public IDisposable ServiceRegistrationCallback(Type serviceType, string contract, Action<IDisposable> callback)
        {
            // This stub throws NotSupportedException, whereas Splat's MicrosoftDependencyResolver
            // throws NotImplementedException here.
            throw new NotSupportedException("Microsoft's container has no registration callbacks.");
        }

        public void Dispose()
        {
            _registeredSoFar?.Dispose();
        }
    }
}
