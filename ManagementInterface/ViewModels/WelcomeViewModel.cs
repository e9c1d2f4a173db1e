/*
 * Routable page with the fixed path segment "Welcome" that only keeps the screen it was given as
 * its host.
 */
using ReactiveUI;

namespace ManagementInterface.ViewModels
{
    public class WelcomeViewModel : ReactiveObject, IRoutableViewModel
    {
        public WelcomeViewModel(IScreen screen)
        {
            HostScreen = screen;
        }

        public string UrlPathSegment => "Welcome";

        public IScreen HostScreen { get; }
    }
}
