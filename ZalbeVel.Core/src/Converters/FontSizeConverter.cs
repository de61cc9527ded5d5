/*
 * Scales a bound font size by the device's linear ratio taken from IDeviceService.Sizing. It works
 * one way only; ConvertBack throws.
 */
using System;
using System.Globalization;
using ZalbeVel.Core.Services;
using MvvmCross;

namespace ZalbeVel.Core.Converters
{
    public class FontSizeConverter : SizingConverter
    {
        private readonly IDeviceService _deviceService;

        public FontSizeConverter()
        {
            _deviceService = Mvx.IoCProvider.Resolve<IDeviceService>();
        }

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A double is multiplied as it is. Any other value is unboxed as int, so a float or
            // string throws InvalidCastException and null throws NullReferenceException. Both
            // branches return a double; for example, 14 with a ratio of 1.1 gives 15.4.
            if (value is double)
                return (double)value * _deviceService.Sizing.GetLinearRatioToScale();
            else
                return (int)value * _deviceService.Sizing.GetLinearRatioToScale();
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
