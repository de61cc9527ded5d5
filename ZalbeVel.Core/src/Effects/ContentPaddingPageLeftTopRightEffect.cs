/*
 * Shared handle for the platform effect registered as
 * ZalbeVel.ContentPaddingPageLeftTopRightEffect; Xamarin.Forms resolves it by this id and applies
 * nothing if no platform registers it.
 */
using Xamarin.Forms;

namespace ZalbeVel.Core.Effects
{
    public class ContentPaddingPageLeftTopRightEffect : RoutingEffect
    {
        public ContentPaddingPageLeftTopRightEffect() : base("ZalbeVel.ContentPaddingPageLeftTopRightEffect")
        { }
    }
}
