/*
 * A one-way WPF converter that maps three export type identifiers to display names and passes
 * every other value through unchanged; ConvertBack throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ManagementInterface.Utils;
public class DraftingExportNameConverter : IValueConverter
{
    public static DraftingExportNameConverter Instance { get; } = new DraftingExportNameConverter();

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // For example, "ODonnelExport" becomes "O'Donnel Export", while "DummyExport" or a
        // non-string value is returned unchanged.
        return value switch
        {
            "DeLavalDSGExport" => "Delpro Export",
            "ODonnelExport" => "O'Donnel Export",
            "MistroExport" => "Mistro Export",
            _ => value,
        };
    }
}
