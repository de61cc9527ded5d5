using Xamarin.Forms;

namespace ZalbeVel.Core.Controls
{
    /// <summary>
    /// Frame used by CustomButtonView for its outer border and its inner content.
    /// </summary>
    public class CustomFrame : Frame
    {
    }
}
