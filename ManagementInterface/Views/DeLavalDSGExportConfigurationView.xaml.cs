using System;
using System.Reactive.Disposables;
using ManagementInterface.ViewModels;
using ReactiveUI;

namespace ManagementInterface.Views
{
    /// <summary>
    /// Interaction logic for DeLavalDSGExportConfigurationView.xaml
    /// </summary>
    public partial class DeLavalDSGExportConfigurationView : ReactiveUserControl<DeLavalDSGExportConfigurationViewModel>
    {
        public DeLavalDSGExportConfigurationView()
        {
            InitializeComponent();
            // Bindings in the XAML use DataContext, so it follows ViewModel while the view is active.
            this.WhenActivated(
                disposables =>
                {
                    this
                        .WhenAnyValue(x => x.ViewModel)
                        .Subscribe(vm => DataContext = vm)
                        .DisposeWith(disposables);
                });
        }
    }
}
