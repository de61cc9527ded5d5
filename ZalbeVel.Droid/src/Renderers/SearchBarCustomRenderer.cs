/*
 * Android renderer for every Xamarin.Forms SearchBar that swaps the native control's background
 * for a drawable from the app's resources.
 */
using Android.Content;
using ZalbeVel.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(SearchBar), typeof(SearchBarCustomRenderer))]
namespace ZalbeVel.Droid.Renderers
{
    public class SearchBarCustomRenderer : SearchBarRenderer
    {
        public SearchBarCustomRenderer(Context context)
            : base(context)
        { }

        protected override void OnElementChanged(ElementChangedEventArgs<SearchBar> e)
        {
            base.OnElementChanged(e);
            // The background is replaced only once the native control exists, and is set again on
            // each element change.
            if (Control != null)
            {
                Control.Background = Context.GetDrawable(2131165549);
            }
        }
    }
}
