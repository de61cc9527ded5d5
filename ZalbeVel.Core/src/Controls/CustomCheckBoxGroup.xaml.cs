/*
 * Keeps a list of selected label texts in step with checkbox rows, where each row is a StackLayout
 * whose first child is a CheckBox and second a Label. Tapping a row or its checkbox adds or
 * removes that row's text and then assigns a fresh list, so the two-way CheckBoxSelected binding
 * is notified. Tapping an info icon opens the tapped Choice's information screen.
 */
using System.Collections.Generic;
using ZalbeVel.Core.Models.Entities;
using ZalbeVel.Core.Services;
using MvvmCross;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZalbeVel.Core.Controls {
    /// <summary>
    /// Custom CheckBox Group View Control
    /// </summary>
    public partial class CustomCheckBoxGroup : StackLayout {
        private readonly IContextService _contextService;
        private readonly INavigationService _navigationService;

        public CustomCheckBoxGroup() {
            InitializeComponent();
            
            // Starts with an empty list so the handlers can Add and Remove before any binding
            // supplies one.
            CheckBoxSelected = new List<string>();
            _contextService = Mvx.IoCProvider.Resolve<IContextService>();
            _navigationService = Mvx.IoCProvider.Resolve<INavigationService>();
        }

        /// <summary>
        /// Validated checkbox 
        /// </summary>
        public IList<string> CheckBoxSelected 
        {
            get => (IList<string>) GetValue (CheckBoxSelectedProperty); 
            set => SetValue (CheckBoxSelectedProperty, value);
        }

        /// <summary>
        /// The default value is null, so a binding that sets null leaves the handlers nothing to
        /// add to.
        /// </summary>
        public static readonly BindableProperty CheckBoxSelectedProperty = BindableProperty.Create(nameof(CheckBoxSelected),
                                                                                                  typeof(IList<string>),
                                                                                                  typeof(StackLayout),
                                                                                                  null,
                                                                                                  BindingMode.TwoWay);

        /// <summary>
        /// Manage the tapped events of the checkbox group
        /// </summary>
        private async void OnTapped (object sender, System.EventArgs e) 
        {
            if (sender is StackLayout stack) 
            {
                if (stack.Children [0] is CheckBox check) 
                {
                    // Highlights the row at half its checkbox colour's alpha for 200 ms before
                    // toggling, as tap feedback.
                    stack.BackgroundColor = check.Color.MultiplyAlpha (0.5);
                    await System.Threading.Tasks.Task.Delay (200);
                    // Detached so that setting IsChecked below does not also run
                    // CheckBox_OnCheckedChanged and record the text twice; e.g. tapping an
                    // unchecked row "A" adds "A" once.
                    check.CheckedChanged -= CheckBox_OnCheckedChanged;

                    check.IsChecked = !check.IsChecked;

                    var label = stack.Children [1] as Label;
                    var items = CheckBoxSelected;
                        
                    if (check.IsChecked) {
                        items.Add(label?.Text);
                    } else {
                        items.Remove(label?.Text);
                    }

                    // A new list instance is assigned because SetValue only raises a change when
                    // the reference differs, and the list was edited in place.
                    CheckBoxSelected = new List<string>(items);

                    stack.BackgroundColor = Color.Transparent;
                    // Reattached so taps made directly on the checkbox are still tracked.
                    check.CheckedChanged += CheckBox_OnCheckedChanged;
                }
            }
        }

        /// <summary>
        /// Manage the checked changed event of the checkbox
        /// </summary>
        private void CheckBox_OnCheckedChanged(object sender, CheckedChangedEventArgs e) 
        {
            if (sender is CheckBox checkBox) 
            {
                if (checkBox.Parent is StackLayout parentStackLayout) 
                {
                    var label = parentStackLayout.Children [1] as Label;
                    var items = CheckBoxSelected;
                        
                    if (checkBox.IsChecked) {
                        // Add appends even if the text is present, and Remove drops only the first
                        // match.
                        items.Add(label?.Text);
                    } else {
                        items.Remove(label?.Text);
                    }

                    CheckBoxSelected = new List<string>(items);
                }
            }
        }

        /// <summary>
        /// Manage the info icon tap event of the checkbox
        /// </summary>
        private void OnInfoTapped(object sender, System.EventArgs e) 
        {
            if (e is TappedEventArgs eventArgs) 
            {
                // Exact type comparison, so a parameter derived from Choice is ignored.
                if (eventArgs.Parameter.GetType() == typeof(Choice)) 
                {
                    var choice = (Choice)eventArgs.Parameter;
                    // Records an "information" breadcrumb level before moving to the screen given
                    // by choice.Information.
                    _contextService.AddLevelBreadCrumbs("information");
                    _navigationService.GoNextScreen(choice.Information);
                }
            }
        }
    }
}
