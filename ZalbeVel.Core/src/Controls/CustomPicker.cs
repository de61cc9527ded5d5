using Xamarin.Forms;

namespace ZalbeVel.Core.Controls
{
    /// <summary>
    /// Picker shown on Android as a wheel by CustomPickerRenderer, which reads ItemsSource,
    /// SelectedIndex, FontFamily, FontSize and TextColor.
    /// </summary>
    public class CustomPicker : Picker
    {
    }
}
