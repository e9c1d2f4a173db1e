using System.Collections.Generic;
using NuGet.Versioning;
using ReactiveUI;

namespace ManagementInterface.ViewModels
{
	public interface IAboutViewModel : IRoutableViewModel, IActivatableViewModel
	{
		string AppId { get; }

		string AppIdFirst { get; }

		string AppIdSecond { get; }

		int CurrentYear { get; }

		ICollection<ModuleViewModel> Modules { get; }

		/// <summary>
		/// Version is null for a module that is not installed.
		/// </summary>
		public class ModuleViewModel
		{
			public string Name { get; set; }

			public NuGetVersion Version { get; set; }
		}
	}
}
