/*
 * Android effect that grows the padding of an attached Xamarin.Forms Layout by 15 on the left and
 * right, 25 on top and 10 at the bottom. Elements that are not a Layout are left alone, and
 * exceptions are caught.
 */
using System;
using ZalbeVel.Droid.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportEffect(typeof(ContentPaddingViewMoreTopEffect), "ContentPaddingViewMoreTopEffect")]

namespace ZalbeVel.Droid.Effects
{
    class ContentPaddingViewMoreTopEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            try
            {
                var layout = Element as Layout;
                if (layout != null)
                {
                    
                    var _currPagePadding = layout.Padding;
                    // For example, padding 0,0,0,0 becomes 15,25,15,10.
                    layout.Padding = new Thickness(_currPagePadding.Left + 15.0, _currPagePadding.Top + 25.0, _currPagePadding.Right + 15.0, _currPagePadding.Bottom + 10.0);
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
