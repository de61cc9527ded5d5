/*
 * Turns text containing ** markers into a FormattedString whose marked runs are bold. All spans
 * share one font size, so bound Labels can show inline emphasis without markup.
 */
using System;
using System.Globalization;
using System.Net.Mime;
using Xamarin.Forms;

namespace ZalbeVel.Core.Converters
{
    public class FormatBoldConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var inputText = value as string;

            // The default size is 16. Only a parameter that is a boxed int overrides it; a
            // ConverterParameter written as plain text in XAML arrives as a string and leaves 16.
            int fontSize = 16;

            if (parameter != null && parameter is int)
            {
                fontSize = (int)parameter;
            }


            if (inputText != null && inputText.Contains("**"))
            {
                var formattedString = new FormattedString();

                // Splitting on ** puts plain text at even indexes and bold text at odd ones. For
                // example, "a **b** c" gives "a ", "b" and " c". Empty pieces are kept, so "**b**"
                // yields an empty plain span, a bold "b" and another empty span. An unmatched
                // marker leaves all of the remaining text bold.
                var textItems = inputText.Split(new string[] { "**" }, StringSplitOptions.None);

                for (var i = 0; i < textItems.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        formattedString.Spans.Add(new Span { Text = textItems[i], FontSize = fontSize });
                    }
                    else
                    {
                        formattedString.Spans.Add(new Span { Text = textItems[i], FontAttributes = FontAttributes.Bold, FontSize = fontSize });
                    }
                }

                return formattedString;
            }

            // Null input, and text without any marker, is returned as the plain string with no
            // formatting.
            return inputText;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
