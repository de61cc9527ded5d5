/*
 * Android effect that widens the padding of a Xamarin.Forms Layout it is attached to: 15 more on
 * the left and right, 25 more on top, and the bottom unchanged. The assembly-wide group name means
 * shared code resolves it as "ZalbeVel.ContentPaddingPageLeftTopRightEffect".
 */
using System;
using ZalbeVel.Droid.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ResolutionGroupName("ZalbeVel")]
[assembly: ExportEffect(typeof(ContentPaddingPageLeftTopRightEffect), "ContentPaddingPageLeftTopRightEffect")]

namespace ZalbeVel.Droid.Effects
{
    class ContentPaddingPageLeftTopRightEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            try
            {
                var layout = Element as Layout;
                if (layout != null)
                {
                    
                    var _currPagePadding = layout.Padding;
                    // The offsets are added to the current padding, so padding 10,10,10,10 becomes
                    // 25,35,25,10.
                    layout.Padding = new Thickness(_currPagePadding.Left + 15.0, _currPagePadding.Top + 25.0, _currPagePadding.Right + 15.0, _currPagePadding.Bottom);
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
