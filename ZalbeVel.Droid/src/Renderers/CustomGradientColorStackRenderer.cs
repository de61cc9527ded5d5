/*
 * Android renderer that paints a left-to-right two-color gradient behind the children of a
 * CustomGradientColorStack. OnElementChanged builds the GradientDrawable from StartColor and
 * EndColor. OnElementPropertyChanged refreshes the colors, or forces a redraw on size changes.
 * DispatchDraw sizes and draws the gradient before the base class draws the children.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using ZalbeVel.Core.Controls;
using ZalbeVel.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CustomGradientColorStack), typeof(CustomGradientColorStackRenderer))]
namespace ZalbeVel.Droid.Renderers
{
    class CustomGradientColorStackRenderer : ViewRenderer<CustomGradientColorStack, Android.Views.View>
    {
        /// <summary>
        /// Shared by the three overrides, and null until an element is attached.
        /// </summary>
        public GradientDrawable GradientDrawable { get; set; }

        CustomGradientColorStack CustomGradientColorStack => Element as CustomGradientColorStack;

        protected override void OnElementChanged(ElementChangedEventArgs<CustomGradientColorStack> e)
        {
            base.OnElementChanged(e);

            // The drawable is only created once an element is attached; DispatchDraw relies on it
            // being set by then.
            if (CustomGradientColorStack != null)
            {
                GradientDrawable = new GradientDrawable();
                // Index 0 is the start color and index 1 the end color; with the LeftRight
                // orientation this puts StartColor at the left edge.
                GradientDrawable.SetColors(new int[] { CustomGradientColorStack.StartColor.ToAndroid(), CustomGradientColorStack.EndColor.ToAndroid() });
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // Both checks let property changes that arrive before the drawable exists pass without
            // effect.
            if (GradientDrawable != null && CustomGradientColorStack != null)
            {
                if (e.PropertyName == CustomGradientColorStack.StartColorProperty.PropertyName || e.PropertyName == CustomGradientColorStack.EndColorProperty.PropertyName)
                {
                    GradientDrawable.SetColors(new int[] { CustomGradientColorStack.StartColor.ToAndroid(), CustomGradientColorStack.EndColor.ToAndroid() });
                    // Invalidate schedules a redraw, so DispatchDraw paints with the new colors.
                    Invalidate();
                }

                if (e.PropertyName == CustomGradientColorStack.WidthProperty.PropertyName || e.PropertyName == CustomGradientColorStack.HeightProperty.PropertyName)
                {
                    // Size changes only need a redraw, because DispatchDraw recomputes the bounds
                    // from the canvas clip each time.
                    Invalidate();
                }
            }
        }

        protected override void DispatchDraw(Canvas canvas)
        {
            // Runs once per draw, before the children, so the gradient is painted under all of
            // them, sized to the current clip.
            GradientDrawable.Bounds = canvas.ClipBounds;
            GradientDrawable.SetOrientation(GradientDrawable.Orientation.LeftRight);
            GradientDrawable.Draw(canvas);

            base.DispatchDraw(canvas);
        }
    }
}
