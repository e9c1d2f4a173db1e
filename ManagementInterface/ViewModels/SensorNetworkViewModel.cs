using System.Reactive;
using ReactiveUI;

namespace ManagementInterface.ViewModels
{
    public class SensorNetworkViewModel : ReactiveObject, ISensorNetworkViewModel
    {
        public SensorNetworkViewModel(IScreen screen)
        {
            HostScreen = screen;
            ReloadCommand = ReactiveCommand.Create(() => { });
        }

        public ReactiveCommand<Unit, Unit> ReloadCommand { get; }

        public string UrlPathSegment => "SensorNetwork";

        public IScreen HostScreen { get; }
    }
}
