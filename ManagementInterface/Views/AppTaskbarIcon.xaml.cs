using ManagementInterface.ViewModels;

namespace ManagementInterface.Views
{
    /// <summary>
    /// The tray icon; its menu runs the ApplicationViewModel commands that App handles.
    /// </summary>
    public partial class AppTaskbarIcon
    {
        public AppTaskbarIcon(ApplicationViewModel viewModel)
        {
            InitializeComponent();
            // The menu opens outside any window, so it gets the view model directly.
            DataContext = TrayMenu.DataContext = viewModel;
        }
    }
}
