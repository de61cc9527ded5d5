/*
 * Android effect that pushes an attached Xamarin.Forms Layout down by adding 20 to the top of its
 * margin, leaving left, right and bottom as they were.
 */
using System;
using ZalbeVel.Droid.Effects;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportEffect(typeof(ControlMarginTopEffect), "ControlMarginTopEffect")]

namespace ZalbeVel.Droid.Effects
{
    class ControlMarginTopEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            try
            {
                var layout = Element as Layout;
                if (layout != null)
                {
                    // The margin is read first so the offset adds to whatever is set: a top margin
                    // of 5 becomes 25, and attaching again would add another 20.
                    var _currPageMargin = layout.Margin;
                    layout.Margin = new Thickness(
                        _currPageMargin.Left,
                        _currPageMargin.Top + 20.0,
                        _currPageMargin.Right,
                        _currPageMargin.Bottom);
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
