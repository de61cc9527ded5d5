/*
 * Returns the ItemCollapse template when the item's exact runtime type is ItemCollapseViewModel;
 * subclasses, other types and null get Default.
 */
using ZalbeVel.Core.ViewModels.Items;
using Xamarin.Forms;

namespace ZalbeVel.Core.ViewModels.Template.TemplateSelector
{
	public class ItemCollapseTemplateSelector : DataTemplateSelector
	{
		public DataTemplate ItemCollapse { get; set; }

		public DataTemplate Default { get; set; }

		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			if (item?.GetType() == typeof(ItemCollapseViewModel))
			{
				return ItemCollapse;
			}

			return Default;
		}
	}
}
