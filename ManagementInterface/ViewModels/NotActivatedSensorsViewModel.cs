/*
 * Backs a window that lists sensors whose join did not activate them. It offers one command that
 * closes the window passed as the command parameter and another that copies the whole list to the
 * clipboard as plain text. The commands share only the Sensors collection, which callers fill
 * after construction.
 */
using ReactiveUI;
using System.Collections.ObjectModel;
using System.Reactive;
using System.Windows;

namespace ManagementInterface.ViewModels
{
    public class NotActivatedSensorsViewModel
    {
        public ObservableCollection<JoiningSensorRowViewModel> Sensors { get; }

        public ReactiveCommand<Window, Unit> CloseWindowCommand { get; private set; }
        public ReactiveCommand<Unit, Unit> CopyToClipboardCommand { get; private set; }


        public NotActivatedSensorsViewModel()
        {
            Sensors = new ObservableCollection<JoiningSensorRowViewModel>();

            this.CloseWindowCommand = ReactiveCommand.Create<Window>(CloseWindow);
            this.CopyToClipboardCommand = ReactiveCommand.Create(CopyToClipboard);
        }

        private void CloseWindow(Window window)
        {
            // A null parameter is ignored instead of throwing.
            window?.Close();
        }

        /// <summary>
        /// Builds one line per sensor in collection order. An empty collection copies an empty
        /// string.
        /// </summary>
        private void CopyToClipboard()
        {
            string textToCopy = string.Empty;
            foreach (var joiningSensor in this.Sensors)
            {
                // Each line holds the join time converted to local time, the IEEE address as 16
                // uppercase hex digits with zero padding (0x1A becomes 000000000000001A) and the
                // row message, then a newline.
                textToCopy += $"{joiningSensor.JoinResult.JoinDateTime.ToDateTime().ToLocalTime()} - {joiningSensor.JoinResult.IeeeAddress:X16} - {joiningSensor.Message}\n";
            }

            Clipboard.SetText(textToCopy);
        }
    }
}
