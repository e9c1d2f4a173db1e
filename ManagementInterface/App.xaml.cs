/*
 * Makes the WPF application object the view for ApplicationViewModel, turning its exit, show and
 * close commands into application shutdown and showing or closing the main window once activated.
 * The constructor sets up those subscriptions and then assigns the view model. Startup resolves
 * the taskbar icon from the service provider, and exit disposes it.
 */
using System;
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Controls;
using ManagementInterface.Views;
using ManagementInterface.ViewModels;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using ReactiveUI.Wpf;

using Microsoft.Extensions.DependencyInjection;

namespace ManagementInterface
{
    public sealed partial class App : IViewFor<ApplicationViewModel>
    {
        private AppTaskbarIcon _notifyIcon;
        private readonly IServiceProvider _serviceProvider;

        public ApplicationViewModel ViewModel { get; set; }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            // The cast throws if the value is not an ApplicationViewModel.
            set => ViewModel = (ApplicationViewModel) value;
        }
        
        public App(ApplicationViewModel viewModel, IServiceProvider serviceProvider)
        {
            InitializeComponent();
            
            _serviceProvider = serviceProvider;
            
            // subscribe to closing/hiding/showing events coming from notifyicon instance
            this.WhenActivated(d =>
            {
                ViewModel.ExitCommand.Subscribe(_ => Shutdown()).DisposeWith(d);
                ViewModel.ShowCommand.Subscribe(_ => MainWindow?.Show()).DisposeWith(d);
                ViewModel.CloseCommand.Subscribe(_ => MainWindow?.Close()).DisposeWith(d);
            });
            
            // The activation block reads ViewModel, so it must be set before activation runs.
            this.ViewModel = viewModel;
        }
        
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // GetRequiredService throws if AppTaskbarIcon is not registered with the provider.
            _notifyIcon = _serviceProvider.GetRequiredService<AppTaskbarIcon>();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            _notifyIcon?.Dispose(); // the icon would clean up automatically, but this is cleaner
            
            base.OnExit(e);
        }
    }
}
