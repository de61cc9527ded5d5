/*
 * Android renderer for CustomBorderFrame that replaces the frame's native background with a
 * rectangle drawable. The drawable is filled with the element's BackgroundColor, rounded by its
 * CornerRadius and outlined in its BorderColor.
 */
using Android.Content;
using Android.Graphics.Drawables;
using ZalbeVel.Core.Controls;
using ZalbeVel.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(CustomBorderFrame), typeof(CustomBorderFrameRenderer))]
namespace ZalbeVel.Droid.Renderers
{
    public class CustomBorderFrameRenderer : FrameRenderer
    {
        public CustomBorderFrameRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Frame> e)
        {
            base.OnElementChanged(e);
            // This runs only when an element is first attached, so later changes to the colors or
            // radius are not reapplied.
            if (e.NewElement != null && e.OldElement == null)
            {
                CustomBorderFrame frame = e.NewElement as CustomBorderFrame;

                GradientDrawable gradientDrawable = new GradientDrawable();
                gradientDrawable.SetColor(frame.BackgroundColor.ToAndroid());
                gradientDrawable.SetShape(ShapeType.Rectangle);
                gradientDrawable.SetCornerRadius(frame.CornerRadius);
                // Stroke width and corner radius are given to GradientDrawable in raw pixels, not
                // device-independent units.
                gradientDrawable.SetStroke(3, frame.BorderColor.ToAndroid());

                this.SetBackground(gradientDrawable);
            }
        }
    }
}
