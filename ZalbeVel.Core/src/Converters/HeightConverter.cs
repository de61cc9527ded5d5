/*
 * Scales a bound size by the device's sizing ratio and returns a double. The value must be a boxed
 * int: a double, another type or null throws at the cast. For example, 20 with a ratio of 1.5
 * gives 30.0. ConvertBack throws.
 */
using System;
using System.Globalization;
using ZalbeVel.Core.Services;
using MvvmCross;

namespace ZalbeVel.Core.Converters
{
    public class HeightConverter : SizingConverter
    {
        private IDeviceService _deviceService;

        public HeightConverter()
        {
            _deviceService = Mvx.IoCProvider.Resolve<IDeviceService>();
        }

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (int)value * _deviceService.Sizing.GetSizingRatioToScale();
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
