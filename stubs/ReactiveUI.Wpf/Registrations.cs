// Stands in for ReactiveUI.WPF's platform registrations.
using System;
using System.Reactive.Concurrency;
using System.Windows;
using System.Windows.Threading;
using Splat;

namespace ReactiveUI.Wpf
{
    /// <summary>
    /// Found by name by InitializeReactiveUI. Outside a unit-test runner it registers the view activation
    /// fetcher and runs RxApp.MainThreadScheduler on the WPF dispatcher; inside one it touches no WPF type.
    /// </summary>
    public class Registrations : IWantsToRegisterStuff
    {
        public void Register(Action<Func<object>, Type> registerFunction)
        {
            if (!ModeDetector.InUnitTestRunner())
            {
                WpfRegistrations.Register(registerFunction);
            }
        }
    }

    internal static class WpfRegistrations
    {
        /// <summary>
        /// The dispatcher is the running Application's; until it exists the scheduler runs work on the current thread.
        /// </summary>
        public static void Register(Action<Func<object>, Type> registerFunction)
        {
            registerFunction(() => new ActivationForViewFetcher(), typeof(IActivationForViewFetcher));
            RxApp.MainThreadScheduler = new WaitForDispatcherScheduler(() => new SynchronizationContextScheduler(
                new DispatcherSynchronizationContext(Application.Current?.Dispatcher
                    ?? throw new InvalidOperationException("No WPF application is running yet."))));
        }
    }
}
