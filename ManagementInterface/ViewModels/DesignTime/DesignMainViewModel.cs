/*
 * Provides a routing state and back command for the main window in the designer, plus a freshly
 * generated application identifier.
 */
using System;
using System.Reactive;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace ManagementInterface.ViewModels.DesignTime
{
    internal class DesignMainViewModel : IMainViewModel
    {
        public DesignMainViewModel()
        {
            Router = new RoutingState();
            // GoBack is the router's own NavigateBack command, so it pops the same navigation
            // stack that Router holds.
            GoBack = Router.NavigateBack;
            // The "D" format gives 32 hex digits in hyphenated groups, with a new value for each
            // instance.
            ApplicationIdentifier = Guid.NewGuid().ToString("D");
        }

        public RoutingState Router { get; }
        public ReactiveCommand<Unit, IRoutableViewModel> GoBack { get; }

        public string? ApplicationIdentifier { get; }
    }
}
