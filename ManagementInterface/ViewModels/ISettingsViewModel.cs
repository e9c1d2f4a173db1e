/*
 * Settings page contract: a list of segment numbers with a selection and a command that takes an
 * int, a command that reloads account settings, and proxy settings exposed both as one object and
 * as separate host, port text and active values.
 */
using System.Collections.ObjectModel;
using System.Reactive;
using BradaRio.Shared.Api;
using ReactiveUI;

namespace ManagementInterface.ViewModels
{
	public interface ISettingsViewModel : IRoutableViewModel, IActivatableViewModel
	{
		ObservableCollection<SegmentNumberEntry> SegmentNumbers { get; }

		SegmentNumberEntry SelectedSegmentNumber { get; set; }

		bool IsSegmentedNetwork { get; }

		ReactiveCommand<int, Unit> SetSegmentNumberCommand { get; }

		ReactiveCommand<Unit, Unit> ReloadAccountSettingsCommand { get; }

		IProxySettingsService.ProxySettings ProxySettings { get; set; }

		string ProxySettingsHost { get; set; }

		string ProxySettingsPortString { get; set; }

		bool ProxyIsActive { get; set; }

		/// <summary>
		/// IsInUse marks a registered segment other than the current one.
		/// </summary>
		public class SegmentNumberEntry
		{
			public bool IsInUse { get; set; }

			public bool IsCurrent { get; set; }

			public int SegmentNumber { get; set; }
		}
	}
}
