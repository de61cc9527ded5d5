/*
 * Content view that loads its XAML layout, catching any exception so construction still completes.
 */
using System;

using Xamarin.Forms;

namespace ZalbeVel.Core.Pages.Items
{
    public partial class ItemCollapseView : ContentView
	{
		public ItemCollapseView ()
		{
            try
            {
                InitializeComponent();
            }
            catch (Exception e) { var message = e.Message; }
		}
  }
}
