/*
 * Code-behind for the about view. While the view is active, each ViewModel change is copied into
 * DataContext so that XAML bindings follow it, and the subscription is disposed on deactivation.
 */
using System;
using System.Reactive.Disposables;
using ManagementInterface.ViewModels;
using ReactiveUI;

namespace ManagementInterface.Views {
    public partial class AboutView : ReactiveUserControl<IAboutViewModel> {
        public AboutView() {
            InitializeComponent();
            this.WhenActivated(
                disposables => {
                    this.WhenAnyValue(x => x.ViewModel)
                        .Subscribe(vm => {
                            DataContext = vm;
                        })
                        .DisposeWith(disposables);
                }
            );
        }
    }
}
