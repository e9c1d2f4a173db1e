/*
 * Supplies fixed sample values so the about view can be rendered at design time without a running
 * application. The application id is a fresh GUID per instance and is split into two display
 * parts.
 */
using System;
using System.Collections.Generic;
using ReactiveUI;

namespace ManagementInterface.ViewModels.DesignTime
{
  internal class DesignAboutViewModel: ReactiveObject, IAboutViewModel
  {
    public string UrlPathSegment { get; } = "Design About";
    public IScreen HostScreen { get; }
    public ViewModelActivator Activator { get; set; } = new ViewModelActivator();
    public string AppId { get; } = Guid.NewGuid().ToString();

    /// <summary>
    /// The GUID's default string form is 36 characters with hyphens, so this takes the first 32 and
    /// AppIdSecond takes the remaining 4, together covering the whole string.
    /// </summary>
    public string AppIdFirst => this.AppId[..32];

    public string AppIdSecond => this.AppId.Substring(32, 4);

    public int CurrentYear { get; } = DateTime.Now.Year;

    public ICollection<IAboutViewModel.ModuleViewModel> Modules { get; } = new[]
    {
        new IAboutViewModel.ModuleViewModel() { Name = "Module 1", Version = NuGet.Versioning.NuGetVersion.Parse("1.0.0") },
        new IAboutViewModel.ModuleViewModel() { Name = "Module 2", Version = null },
        new IAboutViewModel.ModuleViewModel() { Name = "Module 3", Version = NuGet.Versioning.NuGetVersion.Parse("3.4.5") }
    };
  }
}
