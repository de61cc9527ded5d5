/*
 * Data template selector with an ItemListViewCell property. Its selection method returns null for
 * every item and container and never reads that property.
 */
using System;
using Xamarin.Forms;

namespace ZalbeVel.Core.ViewModels.Template.TemplateSelector
{
    public class ListTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ItemListViewCell { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            try
            {
                return null;
            }
            catch (Exception e)
            {
                return null;
            }
        }
    }
}
