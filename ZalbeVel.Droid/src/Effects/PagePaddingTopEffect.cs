/*
 * Android effect registered under the name "PagePaddingTopEffect". Attaching it to a Xamarin.Forms
 * Layout copies the layout's Padding and sets the copy back, so left, top, right and bottom keep
 * their values.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ZalbeVel.Droid.Effects;

[assembly: ExportEffect(typeof(PagePaddingTopEffect), "PagePaddingTopEffect")]

namespace ZalbeVel.Droid.Effects
{
    public class PagePaddingTopEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            try
            {
                // Only Layout elements have Padding, so any other element is ignored.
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
