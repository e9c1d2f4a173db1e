using System.Reactive;
using ReactiveUI;

namespace ManagementInterface.ViewModels
{
    /// <summary>
    /// The tray icon's commands; App subscribes to them and does the work.
    /// </summary>
    public class ApplicationViewModel : ReactiveObject
    {
        public ReactiveCommand<Unit, Unit> ExitCommand { get; } = ReactiveCommand.Create(() => { });

        public ReactiveCommand<Unit, Unit> ShowCommand { get; } = ReactiveCommand.Create(() => { });

        public ReactiveCommand<Unit, Unit> CloseCommand { get; } = ReactiveCommand.Create(() => { });
    }
}
