/*
 * Shows the view model's path segment in a text block, with a one-way binding that is set up on
 * activation and removed on deactivation.
 */
using System.Reactive.Disposables;
using ManagementInterface.ViewModels;
using ReactiveUI;

namespace ManagementInterface.Views
{
    /// <summary>
    /// Interaction logic for WelcomeView.xaml
    /// </summary>
    public partial class WelcomeView : ReactiveUserControl<WelcomeViewModel>
    {
        public WelcomeView()
        {
            InitializeComponent();

            this.WhenActivated(disposables =>
            {
                // UrlPathSegment is constant, so the text block shows "Welcome" as soon as a view
                // model is assigned, and the text stays the same from then on.
                this.OneWayBind(
                        ViewModel,
                        x => x.UrlPathSegment,
                        x => x.PathTextBlock.Text)
                    .DisposeWith(disposables);
            });
        }
    }
}
