/*
 * Adds two bindable colours, StartColor and EndColor, to a StackLayout. Each CLR property only
 * forwards to its BindableProperty, so values set from XAML, styles, bindings or code share one
 * store and raise the same property-changed notifications.
 */
using Xamarin.Forms;

namespace ZalbeVel.Core.Controls
{
    /// <summary>
    /// StackLayout painted on Android by CustomGradientColorStackRenderer with a left-to-right
    /// gradient from StartColor to EndColor.
    /// </summary>
    public class CustomGradientColorStack : StackLayout
    {
        /// <summary>
        /// Both colours default to Transparent, so a stack that sets neither one gets two
        /// transparent ends.
        /// </summary>
        public static readonly BindableProperty StartColorProperty = BindableProperty.Create(propertyName: "StartColor", returnType: typeof(Color), declaringType: typeof(CustomGradientColorStack), defaultValue: Color.Transparent);
        public Color StartColor
        {
            get { return (Color)GetValue(StartColorProperty); }
            set { SetValue(StartColorProperty, value); }
        }

        public static readonly BindableProperty EndColorProperty = BindableProperty.Create(propertyName: "EndColor", returnType: typeof(Color), declaringType: typeof(CustomGradientColorStack), defaultValue: Color.Transparent);
        public Color EndColor
        {
            get { return (Color)GetValue(EndColorProperty); }
            set { SetValue(EndColorProperty, value); }
        }
    }
}
