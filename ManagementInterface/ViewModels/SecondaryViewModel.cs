using ReactiveUI;

namespace ManagementInterface.ViewModels
{
    public class SecondaryViewModel : ReactiveObject, IRoutableViewModel
    {
        public SecondaryViewModel(IScreen screen)
        {
            HostScreen = screen;
        }

        public string UrlPathSegment => "Secondary";

        public IScreen HostScreen { get; }
    }
}
