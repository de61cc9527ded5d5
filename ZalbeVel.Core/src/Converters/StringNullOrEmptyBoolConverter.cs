/*
 * Tells whether a bound value is a string with at least one non-whitespace character. Null,
 * non-string values, empty strings and whitespace-only strings all give false. It works one way
 * only.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace ZalbeVel.Core.Converters
{
    public class StringNullOrEmptyBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !string.IsNullOrWhiteSpace(value as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
