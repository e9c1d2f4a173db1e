// Stand-in for the core service's abstractions (kept in this project so the shared modules provider can implement it without a reference cycle).
using System.Collections.Generic;
using NuGet.Versioning;

namespace CoreService.Abstractions
{
    public interface IInstalledModulesProvider
    {
        IEnumerable<(string name, NuGetVersion version)> GetInstalledModules();
    }
}
