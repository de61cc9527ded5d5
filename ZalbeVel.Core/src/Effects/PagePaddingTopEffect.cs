/*
 * Shared handle for the platform effect registered as ZalbeVel.PagePaddingTopEffect; Xamarin.Forms
 * applies nothing if no platform registers it.
 */
using Xamarin.Forms;

namespace ZalbeVel.Core.Effects
{
    public class PagePaddingTopEffect : RoutingEffect
    {
        public PagePaddingTopEffect() : base("ZalbeVel.PagePaddingTopEffect")
        { }
    }
}
