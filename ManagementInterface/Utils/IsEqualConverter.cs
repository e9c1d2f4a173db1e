/*
 * A one-way converter that returns, as a boxed bool, whether the bound value equals the converter
 * parameter.
 */
#nullable enable

using System;
using System.Globalization;
using System.Windows.Data;

namespace ManagementInterface.Utils;

public class IsEqualConverter : IValueConverter
{
    public static IsEqualConverter Instance { get; } = new IsEqualConverter();

    public object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        // The value's own Equals is used, so the types must match: a boxed int 1 compared with the
        // XAML string "1" gives false. A null value throws.
        return value!.Equals(parameter);
    }

    public object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
