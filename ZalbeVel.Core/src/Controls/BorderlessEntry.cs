using Xamarin.Forms;

namespace ZalbeVel.Core.Controls
{
    /// <summary>
    /// Entry drawn on Android by BorderlessEntryRenderer, without the red border that
    /// BorderEntryCustomRenderer gives every other Entry.
    /// </summary>
    public class BorderlessEntry : Entry
    {
    }
}
