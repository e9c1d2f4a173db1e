/*
 * Provides sample login field values and an error message for the login screen in the designer.
 */
using System.Reactive;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace ManagementInterface.ViewModels.DesignTime
{
    public class DesignLoginViewModel : ReactiveObject, ILoginViewModel
    {
        /// <summary>
        /// The Fody [Reactive] attribute weaves change notification into these auto-properties, so
        /// bound fields update when they are edited.
        /// </summary>
        [Reactive]
        public string? MasterUsername { get; set; } = "John Doe";

        [Reactive]
        public string? CompanyAccountNumber { get; set; } = "0123450";

        [Reactive]
        public string? ErrorMessage { get; set; } = "This is a error message";

        public ReactiveCommand<Unit, Unit> LoginCommand { get; }

        public string UrlPathSegment => "Login";
        public IScreen HostScreen { get; }
    }
}
