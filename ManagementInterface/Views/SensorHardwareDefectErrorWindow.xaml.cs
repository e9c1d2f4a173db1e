using ManagementInterface.ViewModels;

namespace ManagementInterface.Views
{
    /// <summary>
    /// Interaction logic for SensorHardwareDefectErrorWindow.xaml
    /// </summary>
    public partial class SensorHardwareDefectErrorWindow : ReactiveMetroWindow<SensorDefectPopupViewModel>
    {
        public SensorHardwareDefectErrorWindow()
        {
            InitializeComponent();
        }
    }
}
