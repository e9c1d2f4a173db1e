using System;
using System.Reactive.Disposables;
using ManagementInterface.ViewModels;
using ReactiveUI;

namespace ManagementInterface.Views
{
    /// <summary>
    /// Interaction logic for ProtrackG3ExportConfigurationView.xaml
    /// </summary>
    public partial class ProtrackG3ExportConfigurationView : ReactiveUserControl<ProtrackG3ExportConfigurationViewModel>
    {
        public ProtrackG3ExportConfigurationView()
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
