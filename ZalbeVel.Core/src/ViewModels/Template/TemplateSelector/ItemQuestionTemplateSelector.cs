/*
 * Returns ItemYesNoQuestion when the item's exact runtime type is ItemYesNoQuestionViewModel;
 * subclasses, other types and null get Default.
 */
using ZalbeVel.Core.ViewModels.Items;
using Xamarin.Forms;

namespace ZalbeVel.Core.ViewModels.Template.TemplateSelector
{
	public class ItemQuestionTemplateSelector : DataTemplateSelector
	{
		public DataTemplate ItemYesNoQuestion { get; set; }

		public DataTemplate Default { get; set; }

		protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
		{

			if(item?.GetType() == typeof(ItemYesNoQuestionViewModel))
			{
				return ItemYesNoQuestion;
			}

			return Default;
		}
	}
}
