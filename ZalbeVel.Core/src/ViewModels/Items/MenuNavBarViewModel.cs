/*
 * Holds the state of a four-tab bottom menu (Memo, Contacts, Cotation, Plus): for each tab, an
 * inactive flag plus an icon and a color that the view binds to. A Select method makes its own tab
 * active and calls the Deselect methods of the other three, so only that tab is active afterwards.
 * A Deselect method touches only its own tab. The Contacts, Cotation and Plus commands act only
 * when their tab is inactive; they then log a statistic, reset the section context through
 * InitServices and navigate. The Memo command goes home whatever its state, and the metformin
 * pages call SelectMemo from Initialize.
 */
namespace ZalbeVel.Core.ViewModels.Items
{
    using ZalbeVel.Core.Services;
    using MvvmCross;
    using MvvmCross.Commands;
    using MvvmCross.ViewModels;
    using Xamarin.Forms;

    public class MenuNavBarViewModel : ItemViewModel
    {
        /// <summary>
        /// Resolved from the MvvmCross IoC container in both constructors, and used only to get the
        /// Cotation start screen.
        /// </summary>
        private IMockService _mockService;

        /// <summary>
        /// Each Is...PageInactive flag is true when its tab is not the current page. The Contacts,
        /// Cotation and Plus commands navigate only while their own flag is true.
        /// </summary>
        private bool IsMemoPageInactive = false;
        private string _BtnMemoImage;
        private Color _BtnMemoColor;

        private bool IsContactsPageInactive = false;
        private string _BtnContactsImage;
        private Color _BtnContactsColor;

        private bool IsCotationPageInactive = false;
        private string _BtnCotationImage;
        private Color _BtnCotationColor;

        private bool IsPlusPageInactive = false;
        private string _BtnPlusImage;
        private Color _BtnPlusColor;



        /// <summary>
        /// This overload resolves the service but sets no tab state. Icons and colors stay at their
        /// defaults until a Select or Deselect call.
        /// </summary>
        public MenuNavBarViewModel(MvxViewModel viewModelParent)
        {
            this._mockService = Mvx.IoCProvider.Resolve<IMockService>();
        }

        public Thickness MarginMenuNavBar
        {
            get
            {
                // Thickness is left, top, right, bottom, so the menu is pushed 203 units down from
                // the top.
                return new Thickness(0, 203, 0, 0);
            }
        }

        /// <summary>
        /// Sets the flag without a change notification, so bindings on this property do not refresh
        /// when it changes.
        /// </summary>
        public bool IsMemoPageInactive1
        {
            get { return IsMemoPageInactive; }
			  set
			  {
				  IsMemoPageInactive = value;
			  }
        }

		  public string BtnMemoImage
		  {
				get { return _BtnMemoImage; }
				set
				{
					 _BtnMemoImage = value;
					 RaisePropertyChanged(() => BtnMemoImage);
				}
		  }

		  public Color BtnMemoColor
		  {
				get { return _BtnMemoColor; }
				set
				{
					 _BtnMemoColor = value;
					 RaisePropertyChanged(() => BtnMemoColor);
				}
		  }

		  public string BtnContactsImage
		  {
				get { return _BtnContactsImage; }
				set
				{
					 _BtnContactsImage = value;
					 RaisePropertyChanged(() => BtnContactsImage);
				}
		  }

		  public Color BtnContactsColor
		  {
				get { return _BtnContactsColor; }
				set
				{
					 _BtnContactsColor = value;
					 RaisePropertyChanged(() => BtnContactsColor);
				}
		  }

		  public string BtnCotationImage
		  {
				get { return _BtnCotationImage; }
				set
				{
					 _BtnCotationImage = value;
					 RaisePropertyChanged(() => BtnCotationImage);
				}
		  }

		  public Color BtnCotationColor
		  {
				get { return _BtnCotationColor; }
				set
				{
					 _BtnCotationColor = value;
					 RaisePropertyChanged(() => BtnCotationColor);
				}
		  }

		  public string BtnPlusImage
		  {
				get { return _BtnPlusImage; }
				set
				{
					 _BtnPlusImage = value;
					 RaisePropertyChanged(() => BtnPlusImage);
				}
		  }

		  public Color BtnPlusColor
		  {
				get { return _BtnPlusColor; }
				set
				{
					 _BtnPlusColor = value;
					 RaisePropertyChanged(() => BtnPlusColor);
				}
		  }

		  /// <summary>
		  /// There is no inactive check here, unlike the other three commands, so tapping Memo goes
		  /// home even when Memo is already selected.
		  /// </summary>
		  public MvxCommand GoToMemoCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    Trace("GoToMemoCommand called");
                    Trace("GoHomePage called");
                    SendStat("Ouverture de la page d'accueil");
                    GoHomePage();
                });
            }
        }

		  public MvxCommand GoToContactsCommand
		  {
				get
				{
					 return new MvxCommand(() =>
					 {
						  Trace("GoToContactsCommand called");
						  if (IsContactsPageInactive)
						  {
								Trace("GoContactsPage called");
								SendStat("Ouverture contact");
								InitServices("Contacts");
                        GoContactsPage();
						  }
					 });
				}
		  }

		  public MvxCommand GoToCotationCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    Trace("GoToCotationCommand called");
                    if (IsCotationPageInactive)
                    {
                        Trace("GoCotationPage called");
                        SendStat("Ouverture cotation");
                        InitServices("Cotation");
                        // The next screen comes from the service's Cotation category rather than
                        // from a fixed page method.
                        GoToNextScreen(_mockService.GetCotationCategory());
                    }
                });
            }
        }

		  public MvxCommand GoToPlusCommand
        {
            get
            {
                return new MvxCommand(() =>
                {
                    Trace("GoToPlusCommand called");
                    if (IsPlusPageInactive)
                    {
                        Trace("GoPlusPage called");
                        SendStat("Ouverture menu Plus");
                        InitServices("Plus");
                        GoParameterPage();
                    }
                });
            }
        }

        /// <summary>
        /// Starts with all four tabs inactive, so every command is ready to navigate until a page
        /// selects its tab.
        /// </summary>
        public MenuNavBarViewModel()
        {
            this._mockService = Mvx.IoCProvider.Resolve<IMockService>();
            DeselectMemo();
            DeselectContacts();
				DeselectCotation();
				DeselectPlus();
        }

		  /// <summary>
		  /// Makes Memo active with the active color and icon, then deselects only the three other
		  /// tabs, so Memo stays active.
		  /// </summary>
		  public void SelectMemo()
		  {
				IsMemoPageInactive1 = false;
				BtnMemoColor = StyleService.Btn_Active_Color;
				BtnMemoImage = StyleService.Btn_Memo_Active;
				DeselectContacts();
				DeselectCotation();
				DeselectPlus();
				Trace("BtnMemoColor is " + BtnMemoColor.ToString());
		  }

		  /// <summary>
		  /// Touches no other tab, so calling only Deselect methods can leave every tab inactive.
		  /// </summary>
		  public void DeselectMemo()
		  {
				IsMemoPageInactive1 = true;
				BtnMemoColor = StyleService.Btn_Inactive_Color;
				BtnMemoImage = StyleService.Btn_Memo_Inactive;
				Trace("BtnMemoColor is " + BtnMemoColor.ToString());
		  }

		  public void SelectContacts()
		  {
				IsContactsPageInactive = false;
				BtnContactsColor = StyleService.Btn_Active_Color;
				BtnContactsImage = StyleService.Btn_Contacts_Active;
				DeselectMemo();
				DeselectCotation();
				DeselectPlus();
		  }

		  public void DeselectContacts()
		  {
				IsContactsPageInactive = true;
				BtnContactsColor = StyleService.Btn_Inactive_Color;
				BtnContactsImage = StyleService.Btn_Contacts_Inactive;
		  }

		  public void SelectCotation()
		  {
				IsCotationPageInactive = false;
				BtnCotationColor = StyleService.Btn_Active_Color;
				BtnCotationImage = StyleService.Btn_Cotation_Active;
				DeselectMemo();
				DeselectContacts();
				DeselectPlus();
		  }

		  public void DeselectCotation()
		  {
				IsCotationPageInactive = true;
				BtnCotationColor = StyleService.Btn_Inactive_Color;
				BtnCotationImage = StyleService.Btn_Cotation_Inactive;
		  }

		  public void SelectPlus()
		  {
				IsPlusPageInactive = false;
				BtnPlusColor = StyleService.Btn_Active_Color;
				BtnPlusImage = StyleService.Btn_Plus_Active;
				DeselectMemo();
				DeselectCotation();
				DeselectContacts();
		  }

		  public void DeselectPlus()
		  {
				IsPlusPageInactive = true;
				BtnPlusColor = StyleService.Btn_Inactive_Color;
				BtnPlusImage = StyleService.Btn_Plus_Inactive;
		  }

		  /// <summary>
		  /// Called just before navigating. In this order, it clears the section context, applies
		  /// the theme named after the section, adds the section as a breadcrumb level and starts
		  /// statistics, so the next page begins from the new section's state.
		  /// </summary>
		  private void InitServices(string name)
		  {
				ContextService.resetContextService();
				StyleService.InitThemeFromString(name);
				ContextService.AddLevelBreadCrumbs(name);
				statisticsService.initStat();
		  }
    }
}
