/*
 * Turns a bound boolean into its opposite through one shared instance that the static constructor
 * creates.
 */
using System;
using System.Windows.Data;

namespace ManagementInterface.Utils
{
    public class BoolInverterConverter : IValueConverter
    {
        static BoolInverterConverter()
        {
            Instance = new BoolInverterConverter();
        }

        public static BoolInverterConverter Instance { get; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only a boxed false gives true. A boxed true or any non-boolean, such as integer 0,
            // gives false. A null value throws NullReferenceException because Equals is called on
            // it.
            return value.Equals(false);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
