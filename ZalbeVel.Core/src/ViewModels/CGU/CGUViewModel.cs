/*
 * Supplies the terms-of-use page with fixed spacing values and, once the base page has
 * initialized, sets the page title and hides the top bar's close cross.
 */
namespace ZalbeVel.Core.ViewModels.CGU
{
    using ZalbeVel.Core.Models.Entities;
    using ZalbeVel.Core.Services;
    using ZalbeVel.Core.ViewModels.Items;
    using MvvmCross;
    using MvvmCross.Commands;
    using System;
    using System.Threading.Tasks;
    using Xamarin.Forms;

    public class CGUViewModel : PageViewModel
    {
        /// <summary>
        /// Thickness is left, top, right, bottom, so this gives 20 units of margin on each side and
        /// none above or below.
        /// </summary>
        public Thickness GlobalWhiteZoneSize
        {
            get { return new Thickness(20, 0, 20, 0); }
        }

        public Thickness SeparatorWhiteZoneSize
        {
            get { return new Thickness(0, 20, 0, 0); }
        }


        public override async Task Initialize()
        {
            await base.Initialize();
            TitrePage = "Conditions générales d'utilisation";
            TopNavBarViewModel.IsCrossVisible = false;
        }
    }
}
