/*
 * Maps result item view models to their cell templates by exact runtime type, checked in turn
 * against four view model types. A null item, any other type, or an exception raised during the
 * checks yields null.
 */
using System;
using ZalbeVel.Core.ViewModels.Items;
using Xamarin.Forms;

namespace ZalbeVel.Core.ViewModels.Template.TemplateSelector
{
	public class ResultTemplateSelector : DataTemplateSelector
	{
		public DataTemplate ItemResultOptionViewCell { get; set; }
		public DataTemplate ItemResultOptionCodeViewCell { get; set; }
		public DataTemplate ItemMeasureResultViewCell { get; set; }
		public DataTemplate ItemMeasuresResultViewCell { get; set; }

		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{
			try
			{
				if (item == null)
					return null;

				// Types are compared for equality rather than with is, so a derived view model
				// matches none of these four and gets null.
				if (item.GetType() == typeof(ItemResultOptionTemplateViewModel))
					return ItemResultOptionViewCell;

				if (item.GetType() == typeof(ItemResultOptionCodeTemplateViewModel))
					return ItemResultOptionCodeViewCell;

				if (item.GetType() == typeof(ItemMeasureResultTemplateViewModel))
					return ItemMeasureResultViewCell;

				if (item.GetType() == typeof(ItemMeasuresResultTemplateViewModel))
					return ItemMeasuresResultViewCell;

				return null;
			}
			catch (Exception e)
			{
				return null;
			}
		}
	}
}
