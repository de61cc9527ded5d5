/*
 * Abstract base for converters that scale layout values for the current device. Subclasses supply
 * Convert and ConvertBack and can use ThicknessConvert to scale padding or margins. The
 * constructor resolves IDeviceService from the MvvmCross container, so that service must be
 * registered before any subclass is created.
 */
using System;
using System.Globalization;
using ZalbeVel.Core.Services;
using MvvmCross;
using Xamarin.Forms;

namespace ZalbeVel.Core.Converters
{
    public abstract class SizingConverter : IValueConverter
    {
        private IDeviceService _device;

        /// <summary>
        /// A reference height of 667 and a reference width of 375, available to subclasses.
        /// </summary>
        protected enum Base
        {
            Height = 667,
            Width = 375
        }

        public SizingConverter()
        {
            _device = Mvx.IoCProvider.Resolve<IDeviceService>();
        }

        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        public abstract object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);

        /// <summary>
        /// Thickness is a struct, so the argument is a copy, and each side of that copy is
        /// multiplied. For example, 10 on the left and right and 5 on the top and bottom, with a
        /// coefficient of 1.5, give 15 and 7.5.
        /// </summary>
        public Thickness ThicknessConvert(double coefficient, Thickness thickness)
        {
            thickness.Left *= coefficient;
            thickness.Right *= coefficient;
            thickness.Top *= coefficient;
            thickness.Bottom *= coefficient;

            return thickness;
        }

    }
}
