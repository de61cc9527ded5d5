/*
 * Shared handle for the platform effect registered as ZalbeVel.ControlMarginTopEffect;
 * Xamarin.Forms applies nothing if no platform registers it.
 */
using Xamarin.Forms;

namespace ZalbeVel.Core.Effects
{
    public class ControlMarginTopEffect : RoutingEffect
    {
        public ControlMarginTopEffect() : base("ZalbeVel.ControlMarginTopEffect")
        { }
    }
}
