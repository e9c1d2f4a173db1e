/*
 * Fixes ReactiveMetroWindow's view-model type to MainViewModel as a plain base class.
 */
using ManagementInterface.ViewModels;
using ManagementInterface.Views;

namespace ManagementInterface
{
    public class MainWindowBase : ReactiveMetroWindow<MainViewModel> { }
}
