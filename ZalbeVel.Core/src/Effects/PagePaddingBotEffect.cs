/*
 * Shared handle for the platform effect registered as ZalbeVel.PagePaddingBotEffect; Xamarin.Forms
 * applies nothing if no platform registers it.
 */
using Xamarin.Forms;

namespace ZalbeVel.Core.Effects
{
    public class PagePaddingBotEffect : RoutingEffect
    {
        public PagePaddingBotEffect() : base("ZalbeVel.PagePaddingBotEffect")
        { }
    }
}
