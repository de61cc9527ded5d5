/*
 * Android effect registered under the name "PagePaddingFullEffect". When attached to a
 * Xamarin.Forms Layout, it reassigns the layout's current Padding to itself, leaving the four
 * values unchanged.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ZalbeVel.Droid.Effects;

[assembly: ExportEffect(typeof(PagePaddingFullEffect), "PagePaddingFullEffect")]

namespace ZalbeVel.Droid.Effects
{
    class PagePaddingFullEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            try
            {
                // Non-Layout elements make the cast yield null, so nothing is touched for them.
                var layout = Element as Layout;
                if (layout != null)
                {
                    var _currPagePadding = layout.Padding;
                    layout.Padding = _currPagePadding;
                }
            }
            catch (Exception ex)
            {
                String s = ex.Message;
            }
        }

        protected override void OnDetached()
        {
            
        }
    }
}
