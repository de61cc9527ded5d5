/*
 * Loads an embedded image resource named by the bound value. ProvideValue returns the instance
 * itself, so it can be used directly as a XAML markup extension as well as a static resource. The
 * resource id is an optional dot-terminated prefix followed by the value. Binding back is not
 * supported.
 */
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVel.Core.Converters
{
    public class ImageResourceConverter : IValueConverter, IMarkupExtension
    {
        public string Prefix { get; set; }

        public Type ResolvingType { get; set; }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any target other than ImageSource throws, so the converter only works on image
            // sources.
            if (targetType != typeof(ImageSource))
                throw new ArgumentException("ImageResourceConverter should only be used with Image.Source");

            var resourceId = (value ?? "").ToString();
            // A null or empty value yields no image instead of a failed resource lookup.
            if (string.IsNullOrEmpty(resourceId))
                return null;

            // The prefix is taken from the converter parameter first, then from the Prefix
            // property, and otherwise left empty.
            var prefix = parameter != null ? parameter.ToString() : Prefix != null ? Prefix : "";

            // A missing trailing dot is added, so the prefix Images with the value logo.png gives
            // Images.logo.png.
            if (!string.IsNullOrEmpty(prefix) && !prefix.EndsWith(".", StringComparison.Ordinal))
                prefix += ".";

            // Without ResolvingType the resource is looked up in the calling assembly; with it,
            // the lookup uses that type's assembly.
            if (ResolvingType == null)
                return ImageSource.FromResource(prefix + resourceId);

            return ImageSource.FromResource(prefix + resourceId, ResolvingType);

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
