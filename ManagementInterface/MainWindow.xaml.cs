using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using ManagementInterface.Hosting.Wpf;
using MahApps.Metro.Controls;
using ManagementInterface.ViewModels;
using ReactiveUI;

using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Interop;

namespace ManagementInterface
{
    public sealed partial class MainWindow : IWpfShell
    {
        /// <summary>
        /// Guards the autostart hide so it happens only on the first activation; without it, every
        /// later Show would hide the window again.
        /// </summary>
        private bool _autostartHideDone = false;
        public MainWindow(MainViewModel vm)
        {
            InitializeComponent();
            ViewModel = vm;

            this.WhenActivated(disposables =>
            {
                this.WhenAnyValue(x => x.ViewModel)
                .Subscribe(ApplyDataContext)
                .DisposeWith(disposables);

                this.OneWayBind(ViewModel, x => x.Router, x => x.RoutedViewHost.Router).DisposeWith(disposables);

                this.WhenAnyObservable(x => x.ViewModel.HelpClickedCommand).Subscribe(_ => LaunchHelpWebsite()).DisposeWith(disposables);
            });
        }

        private void LaunchHelpWebsite()
        {
            // Process.Start with a bare URL fails on .NET Core because shell execute is off by
            // default, so the catch below holds the per-platform fallbacks.
            var url = Messages.HelpUrl;
            try
            {
                Process.Start(url);
            }
            catch
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    // From .Net Core 3.0, .Net Core moved away from using shell execute to launch the associated browser application
                    // see - https://github.com/dotnet/announcements/issues/112
                    // The url must escape certain characters in the url (& is converted to ^&)
                    url = url.Replace("&", "^&");
                    Process.Start(new ProcessStartInfo("cmd", $"/c start {url}") { CreateNoWindow = true });
                }
                else if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
                {
                    Process.Start("xdg-open", url);
                }
                else if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                {
                    Process.Start("open", url);
                }
                else
                {
                    // On any other platform the original exception is rethrown with its stack
                    // trace intact.
                    throw;
                }
            }
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            if (PresentationSource.FromVisual(this) is HwndSource source)
            {
                // Forces software rendering for this window's surface, so it does not depend on
                // GPU rendering.
                source.CompositionTarget.RenderMode = RenderMode.SoftwareOnly;
            }
            base.OnSourceInitialized(e);
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // BradaRio starts with optional commandline argument --autostart if it was configured to do so and the hidden window state was not configured
            if(Environment.GetCommandLineArgs().Any(arg => arg.Equals("--autostart", StringComparison.InvariantCultureIgnoreCase)) && !this._autostartHideDone)
            {
                this.Close(); // MainWindow.OnClosing will hide instead of close
                // Set after Close; because OnClosing cancels and hides, the flag is what keeps
                // later activations from hiding the window again.
                _autostartHideDone = true;
            }
        }
        /// <summary>
        /// Every close request, including the one from the tray's close command, becomes a hide, so
        /// the window can always be reshown and is never destroyed.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // cancel the event (which will cause window.Close to fail). Acts as if the user clicked the "minimize to tray" button.
            e.Cancel = true;
            this.Hide();
        }

        private void ApplyDataContext(MainViewModel vm)
        {
            DataContext = vm;
        }
    }
}
