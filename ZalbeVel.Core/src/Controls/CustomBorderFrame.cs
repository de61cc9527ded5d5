using Xamarin.Forms;

namespace ZalbeVel.Core.Controls
{
    /// <summary>
    /// Frame drawn on Android by CustomBorderFrameRenderer from its BackgroundColor, CornerRadius
    /// and BorderColor, all inherited from Frame.
    /// </summary>
    public class CustomBorderFrame : Frame
    {
    }
}
