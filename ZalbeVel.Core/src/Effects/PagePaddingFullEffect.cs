/*
 * Shared handle for the platform effect registered as ZalbeVel.PagePaddingFullEffect;
 * Xamarin.Forms applies nothing if no platform registers it.
 */
using Xamarin.Forms;

namespace ZalbeVel.Core.Effects
{
    public class PagePaddingFullEffect : RoutingEffect
    {
        public PagePaddingFullEffect() : base("ZalbeVel.PagePaddingFullEffect")
        { }
    }
}
