/*
 * Provides sample segment numbers and proxy settings for the settings screen in the designer. The
 * constructor builds ten segment entries and then selects the one marked current. The proxy fields
 * and commands are fixed values or empty actions.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive;
using BradaRio.Shared.Api;
using DynamicData;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace ManagementInterface.ViewModels.DesignTime
{
    // ReSharper disable once UnusedType.Global
    internal class DesignSettingsViewModel : ReactiveObject, ISettingsViewModel
    {
        public ViewModelActivator Activator { get; set; } = new ViewModelActivator();
        public ObservableCollection<ISettingsViewModel.SegmentNumberEntry> SegmentNumbers { get; } = new ObservableCollection<ISettingsViewModel.SegmentNumberEntry>();
        public bool IsSegmentedNetwork { get; } = true;
        public ReactiveCommand<int, Unit> SetSegmentNumberCommand { get; } = ReactiveCommand.Create<int>(_ => {});
        public ReactiveCommand<Unit, Unit> ReloadAccountSettingsCommand { get; set; } = ReactiveCommand.Create(() => {});
        public IProxySettingsService.ProxySettings ProxySettings { get; set; } = new IProxySettingsService.ProxySettings
        {
            Host = "localhost",
            Port = 8080,
        };
        public string ProxySettingsHost { get; set; } = "example.proxy,com";
        public string ProxySettingsPortString { get; set; } = "8080";
        public bool ProxyIsActive { get; set; } = true;

        public DesignSettingsViewModel()
        {
            SegmentNumbers.Clear();
            // For i from 1 to 10, IsInUse is true only for 3, 6 and 9. The i != 2 test never
            // changes a result, because 2 % 3 is 2. IsCurrent is true only for 2, so no entry is
            // both in use and current.
            SegmentNumbers.AddRange(Enumerable.Range(1, 10)
                                              .Select(i => new ISettingsViewModel.SegmentNumberEntry
                                              {
                                                  IsInUse = i % 3 == 0 && i != 2,
                                                  IsCurrent = i == 2,
                                                  SegmentNumber = i,
                                              }));
            // This picks the entry with SegmentNumber 2, the only one marked current. If none were
            // current, FirstOrDefault would leave the selection null.
            SelectedSegmentNumber = SegmentNumbers.FirstOrDefault(x => x.IsCurrent);
        }

        public string UrlPathSegment => "Design Settings";
        public IScreen HostScreen => throw new System.NotImplementedException();
        public ISettingsViewModel.SegmentNumberEntry? SelectedSegmentNumber { get; set; }
    }
}
