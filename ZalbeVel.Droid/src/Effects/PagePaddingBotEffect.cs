/*
 * Android effect registered under the name "PagePaddingBotEffect". On attach it reads the padding
 * of a Xamarin.Forms Layout and writes that same Thickness back, so the padding value stays as it
 * was.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ZalbeVel.Droid.Effects;

[assembly: ExportEffect(typeof(PagePaddingBotEffect), "PagePaddingBotEffect")]

namespace ZalbeVel.Droid.Effects
{
    public class PagePaddingBotEffect: PlatformEffect
    {
        protected override void OnAttached()
        {
            try
            {
                // Elements that are not a Layout are skipped, and exceptions are caught.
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
