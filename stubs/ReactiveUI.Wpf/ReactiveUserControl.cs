// Stands in for ReactiveUI.WPF's ReactiveUserControl.
using System.Windows;
using System.Windows.Controls;

namespace ReactiveUI
{
    /// <summary>
    /// A UserControl that is the view of a <typeparamref name="TViewModel"/>; usable as a XAML root with x:TypeArguments.
    /// </summary>
    public class ReactiveUserControl<TViewModel> : UserControl, IViewFor<TViewModel>
        where TViewModel : class
    {
        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register(
            nameof(ViewModel), typeof(TViewModel), typeof(ReactiveUserControl<TViewModel>));

        public TViewModel ViewModel
        {
            get => (TViewModel)GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (TViewModel)value;
        }
    }
}
