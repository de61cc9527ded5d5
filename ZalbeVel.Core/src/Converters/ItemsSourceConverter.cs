/*
 * Splits a comma-separated string into a string array for an items source, so "a,b" gives "a" and
 * "b". Spaces around commas are kept. A null or non-string value makes Split throw, and the catch
 * returns an empty string instead of an array.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace ZalbeVel.Core.Converters
{
    class ItemsSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                return (value as string).Split(',');
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
