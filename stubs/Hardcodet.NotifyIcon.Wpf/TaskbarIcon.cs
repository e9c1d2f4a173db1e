// Stands in for Hardcodet.NotifyIcon.Wpf's TaskbarIcon: a Windows tray icon (WinForms' NotifyIcon) with the blank application icon.
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;

namespace Hardcodet.Wpf.TaskbarNotification
{
    /// <summary>
    /// Shows a tray icon from construction until Dispose, with ToolTipText as its text; a right click
    /// on it opens the element's ContextMenu at the mouse.
    /// </summary>
    public class TaskbarIcon : FrameworkElement, IDisposable
    {
        public static readonly DependencyProperty ToolTipTextProperty = DependencyProperty.Register(
            nameof(ToolTipText), typeof(string), typeof(TaskbarIcon),
            new PropertyMetadata((d, e) => ((TaskbarIcon)d)._notifyIcon.Text = (string)e.NewValue));

        // The program has no icon art, so the tray shows Windows' blank application icon.
        private readonly NotifyIcon _notifyIcon = new NotifyIcon { Icon = SystemIcons.Application, Visible = true };

        public TaskbarIcon()
        {
            _notifyIcon.MouseUp += (_, e) =>
            {
                if (e.Button == MouseButtons.Right && ContextMenu != null)
                    ContextMenu.IsOpen = true;
            };
        }

        public string ToolTipText
        {
            get => (string)GetValue(ToolTipTextProperty);
            set => SetValue(ToolTipTextProperty, value);
        }

        /// <summary>
        /// Removes the icon from the tray.
        /// </summary>
        public void Dispose()
        {
            _notifyIcon.Dispose();
        }
    }
}
