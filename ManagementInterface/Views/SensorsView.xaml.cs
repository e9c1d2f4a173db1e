/*
 * Binds the sensors view to its view model and opens a hardware-defect window whenever the view
 * model signals one. While the control is active, each assigned ViewModel becomes the DataContext
 * and the popup stream is subscribed, and both subscriptions are disposed on deactivation.
 */
using ManagementInterface.ViewModels;
using ReactiveUI;
using System;
using System.Reactive.Disposables;
using System.Windows;

namespace ManagementInterface.Views
{
    /// <summary>
    /// Interaction logic for SensorsView.xaml
    /// </summary>
    public partial class SensorsView : ReactiveUserControl<ISensorsViewModel>
    {
        public SensorsView()
        {
            InitializeComponent();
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

                    // WhenAnyObservable follows ViewModel changes, so a replaced view model's
                    // signals stop arriving and the new one's are used.
                    this
                    .WhenAnyObservable(x => x.ViewModel.ShowHardwareDefectPopup)
                    .Subscribe(ShowPopup)
                    .DisposeWith(disposables);
                });
        }

        private void ShowPopup(ulong obj)
        {
            // Each signal opens its own non-modal window, since Show returns at once.
            var window = new SensorHardwareDefectErrorWindow
            {
                ViewModel = new SensorDefectPopupViewModel { IeeeAddress = obj },
            };
            window.Show();
        }
    }
}
