using System.Windows;
using MahApps.Metro.Controls;
using ReactiveUI;

namespace ManagementInterface.Views
{
    /// <summary>
    /// A MetroWindow that ReactiveUI can bind and activate as the view of TViewModel.
    /// </summary>
    public class ReactiveMetroWindow<TViewModel> : MetroWindow, IViewFor<TViewModel> where TViewModel : class
    {
        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register(
            nameof(ViewModel), typeof(TViewModel), typeof(ReactiveMetroWindow<TViewModel>), new PropertyMetadata(null));

        public TViewModel ViewModel
        {
            get => (TViewModel) GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (TViewModel) value;
        }
    }
}
