/*
 * Maps a boolean to Visibility so that true shows the element and false collapses it, through one
 * shared instance that the static constructor creates.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace ManagementInterface.Utils
{
    public class TrueToVisibleConverter : IValueConverter
    {
        static TrueToVisibleConverter()
        {
            Instance = new TrueToVisibleConverter();
        }

        public static TrueToVisibleConverter Instance { get; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast throws NullReferenceException on null and InvalidCastException on
            // a non-bool, so the bound value must be a real bool.
            return (bool) value ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
