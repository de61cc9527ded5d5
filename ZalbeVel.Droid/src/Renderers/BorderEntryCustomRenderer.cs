/*
 * Registered as the Android renderer for Xamarin.Forms Entry, it gives the native control the
 * red_border drawable as its background once an element is attached.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using ZalbeVel.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Xamarin.Forms.Entry), typeof(BorderEntryCustomRenderer))]
namespace ZalbeVel.Droid.Renderers
{
    class BorderEntryCustomRenderer : EntryRenderer
    {

        public BorderEntryCustomRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            // The base call runs first because it creates the native view; Control can still be
            // null, for example while an element is being detached.
            if (Control != null)
            {
                Control.SetBackgroundResource(Resource.Drawable.red_border);
            }
        }
    }
}
