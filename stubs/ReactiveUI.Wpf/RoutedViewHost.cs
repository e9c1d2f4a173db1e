// Stands in for ReactiveUI.WPF's RoutedViewHost.
using System;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ReactiveUI
{
    /// <summary>
    /// Shows the view of the Router's current view model, with that view model set on it.
    /// </summary>
    public class RoutedViewHost : ContentControl
    {
        public static readonly DependencyProperty RouterProperty = DependencyProperty.Register(
            nameof(Router), typeof(RoutingState), typeof(RoutedViewHost),
            new PropertyMetadata(null, (d, e) => ((RoutedViewHost)d).OnRouterChanged((RoutingState)e.NewValue)));

        private IDisposable _currentViewModelSubscription;

        public RoutingState Router
        {
            get => (RoutingState)GetValue(RouterProperty);
            set => SetValue(RouterProperty, value);
        }

        private void OnRouterChanged(RoutingState router)
        {
            _currentViewModelSubscription?.Dispose();
            _currentViewModelSubscription = router?.CurrentViewModel
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(viewModel => Content = ViewModelViewHost.ResolveView(viewModel));
        }
    }
}
