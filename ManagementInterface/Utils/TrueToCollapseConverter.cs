/*
 * Maps a boolean to Visibility so that true collapses the element and false shows it, through one
 * shared instance that the static constructor creates.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace ManagementInterface.Utils
{
    public class TrueToCollapseConverter : IValueConverter
    {
        static TrueToCollapseConverter()
        {
            Instance = new TrueToCollapseConverter();
        }

        public static TrueToCollapseConverter Instance { get; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast throws NullReferenceException on null and InvalidCastException on
            // a non-bool. Collapsed also frees the element's layout space, unlike Hidden.
            return (bool) value ? Visibility.Collapsed : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
