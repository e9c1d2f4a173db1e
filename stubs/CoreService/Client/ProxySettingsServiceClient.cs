// Stand-in for the core service's client library: the proxy settings client of its REST API.
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using BradaRio.Shared.Api;
using Microsoft.Extensions.Logging;

namespace CoreService.Client
{
    /// <summary>
    /// Loads the proxy settings from the core service in the background, retrying until they
    /// arrive, and stores changes there. JSON is camelCase (System.Text.Json web defaults).
    /// </summary>
    public class ProxySettingsServiceClient : IProxySettingsService, IDisposable
    {
        public const string BaseAddress = "http://localhost:12000";

        /// <summary>
        /// GET returns the stored settings, POST stores the settings in the body.
        /// </summary>
        public const string ProxySettingsRoute = "/api/proxysettings";

        private static readonly TimeSpan RetryInterval = TimeSpan.FromSeconds(5);

        private readonly HttpClient _httpClient;
        private readonly ILogger<ProxySettingsServiceClient> _logger;
        private readonly CancellationTokenSource _cts = new();

        public IProxySettingsService.ProxySettings? CurrentProxySettings { get; private set; }

        public event EventHandler? OnCurrentProxySettingsChanged;

        public ProxySettingsServiceClient(HttpClient httpClient, ILogger<ProxySettingsServiceClient> logger)
        {
            _httpClient = httpClient;
            _logger = logger;
            _ = Task.Run(() => Load(_cts.Token));
        }

        public async Task SetProxySettings(IProxySettingsService.ProxySettings proxySettings)
        {
            var response = await _httpClient.PostAsJsonAsync(ProxySettingsRoute, proxySettings).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();
            CurrentProxySettings = proxySettings;
            OnCurrentProxySettingsChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            _cts.Cancel();
            _cts.Dispose();
        }

        private async Task Load(CancellationToken cancellationToken)
        {
            while (CurrentProxySettings == null)
            {
                try
                {
                    var settings = await _httpClient.GetFromJsonAsync<IProxySettingsService.ProxySettings>(ProxySettingsRoute, cancellationToken).ConfigureAwait(false);
                    // Settings stored through SetProxySettings meanwhile are newer than these.
                    if (settings != null && CurrentProxySettings == null)
                    {
                        CurrentProxySettings = settings;
                        OnCurrentProxySettingsChanged?.Invoke(this, EventArgs.Empty);
                        return;
                    }
                }
                catch (Exception ex) when (!cancellationToken.IsCancellationRequested)
                {
                    _logger.LogWarning(ex, "Loading the proxy settings failed, retrying in {RetryInterval}", RetryInterval);
                }
                await Task.Delay(RetryInterval, cancellationToken).ConfigureAwait(false);
            }
        }
    }
}
