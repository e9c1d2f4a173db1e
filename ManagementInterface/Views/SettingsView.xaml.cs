/*
 * Binds the settings view to its view model: while the control is active, each assigned ViewModel
 * becomes the DataContext, so the XAML bindings resolve against it.
 */
using System;
using System.Reactive.Disposables;
using System.Windows;
using System.Windows.Controls;
using ManagementInterface.ViewModels;
using ReactiveUI;

namespace ManagementInterface.Views
{
    /// <summary>
    /// Interaction logic for SettingsView.xaml
    /// </summary>
    public partial class SettingsView : ReactiveUserControl<ISettingsViewModel>
    {
        public SettingsView()
        {
            InitializeComponent();
            // Tying the subscription to activation disposes it on deactivation, so a detached view
            // stops tracking changes.
            this.WhenActivated(
                disposables =>
                {
                    this
                        .WhenAnyValue(x => x.ViewModel)
                        .Subscribe(vm =>
                        {
                            DataContext = vm;
                        })
                        .DisposeWith(disposables);
                });
        }
    }
}
