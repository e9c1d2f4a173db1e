/*
 * Hosts an ILogoutViewModel in a WPF control and, while the control is active, copies each new
 * ViewModel value into DataContext so the XAML bindings target it.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using ManagementInterface.ViewModels;
using ReactiveUI;

namespace ManagementInterface.Views
{
    /// <summary>
    /// Interaction logic for LogoutView.xaml
    /// </summary>
    public partial class LogoutView : ReactiveUserControl<ILogoutViewModel>
    {
        public LogoutView()
        {
            InitializeComponent();

            this.WhenActivated(disposables =>
            {
                // WhenAnyValue emits the current value first, so a view model set before
                // activation is applied at once.
                this.WhenAnyValue(x => x.ViewModel)
                    .Subscribe(vm => DataContext = vm)
                    .DisposeWith(disposables);
            });
        }

    }
}
