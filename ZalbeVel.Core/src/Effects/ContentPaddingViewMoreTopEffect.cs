/*
 * Shared handle for the platform effect registered as ZalbeVel.ContentPaddingViewMoreTopEffect;
 * Xamarin.Forms applies nothing if no platform registers it.
 */
using Xamarin.Forms;

namespace ZalbeVel.Core.Effects
{
    public class ContentPaddingViewMoreTopEffect : RoutingEffect
    {
        public ContentPaddingViewMoreTopEffect() : base("ZalbeVel.ContentPaddingViewMoreTopEffect")
        { }
    }
}
