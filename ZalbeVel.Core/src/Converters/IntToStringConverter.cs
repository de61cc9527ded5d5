/*
 * Formats an int percentage for display. The values 0 and 100 get fixed text labels, and every
 * other value is shown as a number followed by " %". A null value gives an empty string.
 * ConvertBack throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace ZalbeVel.Core.Converters
{
    public class IntToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string returnString = string.Empty;

            if(value != null)
            {
                // The value must be a boxed int; any other type throws InvalidCastException. For
                // example, 45 gives "45 %". Values outside 0 to 100, such as 150, are formatted
                // the same way.
                int percentage = (int)value;
                if (percentage == 0)
                {
                    returnString = "Prise alimentaire nulle";
                }
                else if(percentage == 100)
                {
                    returnString = "Mange normalement";
                }
                else
                {
                    returnString = String.Format("{0} %", percentage);
                }
            }
            


            return returnString;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
