/*
 * Scales a bound Thickness by the device's sizing ratio, side by side. The value must be a boxed
 * Thickness. ConvertBack throws.
 */
using System;
using System.Globalization;
using ZalbeVel.Core.Services;
using MvvmCross;
using Xamarin.Forms;

namespace ZalbeVel.Core.Converters
{
    public class ThicknessConverter : SizingConverter
    {
        private IDeviceService _deviceService;

        public ThicknessConverter()
        {
            _deviceService = Mvx.IoCProvider.Resolve<IDeviceService>();
        }

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ThicknessConvert(_deviceService.Sizing.GetSizingRatioToScale(), (Thickness)value);
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
