// Stand-in for the maker's shared API contracts: the proxy settings held by the core service.
using System;
using System.Threading.Tasks;

namespace BradaRio.Shared.Api
{
    public interface IProxySettingsService
    {
        public class ProxySettings
        {
            public string Host { get; set; } = "";
            public ushort Port { get; set; }
            public bool IsActive { get; set; }
        }

        /// <summary>
        /// Null until the settings have been loaded.
        /// </summary>
        ProxySettings? CurrentProxySettings { get; }

        /// <summary>
        /// Raised when the settings arrive or change.
        /// </summary>
        event EventHandler OnCurrentProxySettingsChanged;

        Task SetProxySettings(ProxySettings proxySettings);
    }
}
