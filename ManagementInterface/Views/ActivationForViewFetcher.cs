/*
 * Extends ReactiveUI's activation lookup so that a WPF Application can be treated as an
 * activatable view, signalled through its Activated event. Every other view is handed to the
 * default fetcher.
 */
using System;
using System.Reactive.Linq;
using System.Reflection;
using System.Windows;
using ReactiveUI;

namespace ManagementInterface.Views {
    internal class ActivationForViewFetcher : IActivationForViewFetcher {
        private readonly IActivationForViewFetcher _base = new ReactiveUI.ActivationForViewFetcher();

        public int GetAffinityForView(Type view) {
            // An affinity of 10 makes this fetcher handle Application types; every other type gets
            // whatever the default fetcher reports.
            return typeof(Application).GetTypeInfo().IsAssignableFrom(view.GetTypeInfo()) ? 10 : _base.GetAffinityForView(view);
        }

        public IObservable<bool> GetActivationForView(IActivatableView view) {
            if (view is Application app) {
                var activatedEvent = Observable.FromEvent<EventHandler, bool>(
                    eventHandler => (sender, e) => eventHandler(true),
                    x => app.Activated += x,
                    x => app.Activated -= x
                );

                var deActivatedEvent = Observable.FromEvent<EventHandler, bool>(
                    eventHandler => (sender, e) => eventHandler(true),
                    x => app.Activated += x,
                    x => app.Activated -= x
                );

                // DistinctUntilChanged drops repeated identical values, so subscribers see a value
                // only when it differs from the previous one.
                return Observable.Merge(activatedEvent, deActivatedEvent).DistinctUntilChanged();
            }

            return _base.GetActivationForView(view);
        }
    }
}
