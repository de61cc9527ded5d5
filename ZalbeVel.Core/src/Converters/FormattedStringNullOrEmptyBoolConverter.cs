/*
 * Tells whether a bound FormattedString has visible text. It returns true only when the
 * concatenated span texts contain a non-whitespace character. Null, a value that is not a
 * FormattedString, and spans holding only whitespace all give false.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace ZalbeVel.Core.Converters
{
    public class FormattedStringNullOrEmptyBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !string.IsNullOrWhiteSpace((value as FormattedString)?.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
