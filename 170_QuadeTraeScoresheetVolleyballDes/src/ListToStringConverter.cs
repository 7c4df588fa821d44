/*
 * One-way WPF value converter that joins a string sequence into a single string with one item per
 * line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows.Data;

namespace QuadeTra.eScoresheet.Volleyball.DesktopApp.Windows
{
    [ValueConversion(typeof (IEnumerable<string>), typeof (string))]
    public class ListToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value passes through as null, while any value that is not a string sequence
            // throws.
            if (value == null)
            {
                return null;
            }

            if (!(value is IEnumerable<string> collection))
            {
                throw new InvalidOperationException("Value must be IEnumerable<string>");
            }

            var buffer = new StringBuilder();
            foreach (var item in collection)
            {
                buffer.AppendLine(item);
            }
            // Every item, the last one included, ends with a line break, e.g. A and B give "A",
            // newline, "B", newline.
            return buffer.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back always yields null.
            return null;
        }
    }
}
