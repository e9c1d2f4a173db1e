// Stands in for ReactiveUI.WPF's ViewModelViewHost.
using System;
using System.Windows;
using System.Windows.Controls;

namespace ReactiveUI
{
    /// <summary>
    /// Shows the view that the ViewLocator finds for <see cref="ViewModel"/>, with that view model set on it.
    /// </summary>
    public class ViewModelViewHost : ContentControl
    {
        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.Register(
            nameof(ViewModel), typeof(object), typeof(ViewModelViewHost),
            new PropertyMetadata(null, (d, e) => ((ViewModelViewHost)d).Content = ResolveView(e.NewValue)));

        public object ViewModel
        {
            get => GetValue(ViewModelProperty);
            set => SetValue(ViewModelProperty, value);
        }

        /// <summary>
        /// A new view for the view model, or null for no view model.
        /// </summary>
        internal static IViewFor ResolveView(object viewModel)
        {
            if (viewModel == null)
            {
                return null;
            }

            var view = ViewLocator.Current.ResolveView(viewModel)
                ?? throw new InvalidOperationException($"No view is registered for {viewModel.GetType()}.");
            view.ViewModel = viewModel;
            return view;
        }
    }
}
