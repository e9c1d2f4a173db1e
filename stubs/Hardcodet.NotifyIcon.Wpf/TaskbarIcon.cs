// Stands in for Hardcodet.NotifyIcon.Wpf's TaskbarIcon: a plain element, no real Windows tray icon.
using System;
using System.Windows;

namespace Hardcodet.Wpf.TaskbarNotification
{
    /// <summary>
    /// Carries the tray icon's tooltip text and context menu (FrameworkElement's); it shows no icon.
    /// </summary>
    public class TaskbarIcon : FrameworkElement, IDisposable
    {
        public static readonly DependencyProperty ToolTipTextProperty = DependencyProperty.Register(
            nameof(ToolTipText), typeof(string), typeof(TaskbarIcon));

        public string ToolTipText
        {
            get => (string)GetValue(ToolTipTextProperty);
            set => SetValue(ToolTipTextProperty, value);
        }

        /// <summary>
        /// There is no tray icon to remove.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
