// Stand-in for the maker's shared modules library: installed modules read from configuration.
using System.Collections.Generic;
using System.Linq;
using CoreService.Abstractions;
using Microsoft.Extensions.Configuration;
using NuGet.Versioning;

namespace BradaRio.Shared.Modules.Services
{
    /// <summary>
    /// Reads the configuration section InstalledModules (module name: version) on every call, so
    /// changes to the settings file show up.
    /// </summary>
    public class InstalledModulesProvider : IInstalledModulesProvider
    {
        private readonly IConfiguration _configuration;

        public InstalledModulesProvider(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        public IEnumerable<(string name, NuGetVersion version)> GetInstalledModules()
            => _configuration.GetSection("InstalledModules").GetChildren()
                .Select(module => (module.Key, NuGetVersion.Parse(module.Value!)))
                .ToList();
    }
}
