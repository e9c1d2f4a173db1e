// Stands in for ReactiveUI.WPF's ActivationForViewFetcher.
using System;
using System.Reactive.Linq;
using System.Windows;

namespace ReactiveUI
{
    /// <summary>
    /// Activates FrameworkElement views when they are loaded and deactivates them when they are unloaded.
    /// </summary>
    public class ActivationForViewFetcher : IActivationForViewFetcher
    {
        public int GetAffinityForView(Type view)
        {
            return typeof(FrameworkElement).IsAssignableFrom(view) ? 10 : 0;
        }

        public IObservable<bool> GetActivationForView(IActivatableView view)
        {
            if (view is not FrameworkElement element)
            {
                return Observable.Empty<bool>();
            }

            var loaded = Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
                h => element.Loaded += h, h => element.Loaded -= h).Select(_ => true);
            var unloaded = Observable.FromEventPattern<RoutedEventHandler, RoutedEventArgs>(
                h => element.Unloaded += h, h => element.Unloaded -= h).Select(_ => false);
            // Activation follows only Loaded and Unloaded in this stub, unlike ReactiveUI, whose
            // fetcher also waits for IsHitTestVisible to be true.
            return loaded.Merge(unloaded).DistinctUntilChanged();
        }
    }
}
