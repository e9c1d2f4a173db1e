/*
 * Routable view model with no state of its own, shown under the given screen at the "NotAvailable"
 * path segment.
 */
using ReactiveUI;

namespace ManagementInterface.ViewModels
{
    public class NotAvailableViewModel : ReactiveObject, INotAvailableViewModel
    {
        public NotAvailableViewModel(IScreen screen)
        {
            HostScreen = screen;
        }

        public string UrlPathSegment => "NotAvailable";

        public IScreen HostScreen { get; }
    }
}
