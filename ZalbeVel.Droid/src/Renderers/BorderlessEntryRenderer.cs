using Android.Content;
using Android.Graphics.Drawables;
using ZalbeVel.Core.Controls;
using ZalbeVel.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(BorderlessEntry), typeof(BorderlessEntryRenderer))]
namespace ZalbeVel.Droid.Renderers
{
    /// <summary>
    /// Exported for BorderlessEntry alone, so that other entries keep the border renderer. It only
    /// calls the base implementation and adds no styling of its own.
    /// </summary>
    public class BorderlessEntryRenderer : EntryRenderer
    {
        public BorderlessEntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
        }
    }
}
