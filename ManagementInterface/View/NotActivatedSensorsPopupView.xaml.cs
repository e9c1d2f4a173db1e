/*
 * Code-behind for a popup window typed to NotActivatedSensorsViewModel; it only loads its XAML.
 */
using System.Windows;
using ManagementInterface.ViewModels;
using ManagementInterface.Views;

namespace ManagementInterface.View {
    public partial class NotActivatedSensorsPopupView : ReactiveMetroWindow<NotActivatedSensorsViewModel> {
        public NotActivatedSensorsPopupView() {
            InitializeComponent();
        }
    }
}
