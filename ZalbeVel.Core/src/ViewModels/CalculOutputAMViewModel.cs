/*
 * Shows the result of a calculation. Prepare takes a Calculator whose NextContent is a
 * CalculOutput. Initialize copies its title, subtitle, side note and button text, and wraps each
 * item pair in an ItemMeasureResultTemplateViewModel. It also builds up to two formatted lines,
 * each reading heading, value, trailing text, with the value in the main colour at title size.
 * CommandNext adds a breadcrumb named after the button text and moves to the output's NextContent.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;
using ZalbeVel.Core.Models.Entities;
using ZalbeVel.Core.Services;
using ZalbeVel.Core.ViewModels.Items;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Xamarin.Forms;
using Thickness = Xamarin.Forms.Thickness;

namespace ZalbeVel.Core.ViewModels
{
    public class CalculOutputAMViewModel : PageViewModel
    {
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        public string Subtitle
        {
            get => _subtitle;
            set
            {
                _subtitle = value;
                RaisePropertyChanged(() => Subtitle);
            }
        }

        public List<ItemResultTemplateViewModel> Items 
        { 
            get => _items;
            set
            {
                _items = value;
                RaisePropertyChanged(nameof(Items));
            }
        }

        public string SideNote
        {
            get => _sideNote;
            set
            {
                _sideNote = value;
                RaisePropertyChanged(nameof(SideNote));
            }
        }

        public FormattedString ObjPatients
        {
            get => _objPatients;
            set
            {
                _objPatients = value;
                RaisePropertyChanged(nameof(ObjPatients));
            }
        }

        public FormattedString ObjPatientsMT
        {
            get => _objPatientsMT;
            set
            {
                _objPatientsMT = value;
                RaisePropertyChanged(nameof(ObjPatientsMT));
            }
        }

        public string ButtonText
        {
            get => _buttonText;

            set
            {
                _buttonText = value;
                RaisePropertyChanged(nameof(ButtonText));
            }
        }

        /// <summary>
        /// These margins raise no change notice; they are set once in Initialize.
        /// </summary>
        public Thickness MarginParentStack { get; set; }
        public Thickness MarginContent { get; set; }
        public Thickness MarginButtonView { get; set; }

        public ICommand CommandNext => new MvxCommand(() =>
        {
            try
            {
                // Without NextContent the button does nothing. Any exception, such as a null
                // _parameter, is only traced.
                if (_parameter.NextContent != null)
                {
                    ContextService.AddLevelBreadCrumbs(ButtonText);
                    GoToNextScreen(_parameter);
                }
            }
            catch (Exception e)
            {
                Trace("Exception :" + e);
            }
        });

        /// <summary>
        /// Null unless Prepare got an object of exactly type Calculator (subclasses fail the
        /// GetType check) whose NextContent is a CalculOutput.
        /// </summary>
        private CalculOutput _parameter;

        private string _title;

        private string _subtitle;
        
        private List<ItemResultTemplateViewModel> _items;

        private string _sideNote;

        private FormattedString _objPatients;

        private FormattedString _objPatientsMT;

        private string _buttonText;

        public override void Prepare(object parameter)
        {
            if (parameter.GetType() == typeof(Calculator))
            {
                _parameter = ((Calculator)parameter).NextContent as CalculOutput;
            }
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            MarginParentStack =new Thickness(0,0,0,15);
            MarginContent = new Thickness(30,20,30,0);
            MarginButtonView =new Thickness(25,0,25,25);

            // They start empty, so the lines show nothing when their heading is missing.
            ObjPatients = new FormattedString();
            ObjPatientsMT=new FormattedString();
            TitrePage = ContextService.GetPageTitle();

            Items = new List<ItemResultTemplateViewModel>();
            if (_parameter.Items != null)
            {
                foreach (var item in _parameter.Items)
                {
                    // Every pair becomes the measure template, even though the list is typed by
                    // the base item view model.
                    Items.Add(new ItemMeasureResultTemplateViewModel(item));
                }
            }
            Title = _parameter.Title;
            Subtitle = _parameter.Subtitle;
            SideNote = _parameter.SideNote;
            ButtonText = _parameter.ButtonText;

            // Example: heading "Objectif", FAValue 12 and trailing "patients" read "Objectif 12
            // patients", with 12 highlighted.
            if (!string.IsNullOrEmpty(_parameter.FAHeadingText))
            {
                var objectif = new FormattedString();
                objectif.Spans.Add(new Span { Text = _parameter.FAHeadingText+" ", ForegroundColor = StyleService.TextMediumColor, FontSize = StyleService.TextSize });
                objectif.Spans.Add(new Span { Text = _parameter.FAValue.ToString(), ForegroundColor = StyleService.MainColor, FontSize = StyleService.TitleSize });
                objectif.Spans.Add(new Span { Text = " "+_parameter.FATrailingText, ForegroundColor = StyleService.TextMediumColor, FontSize = StyleService.TextSize });
                ObjPatients = objectif;

            }

            // Same layout for the MT value, shown only when its heading is non-empty.
            if (!string.IsNullOrEmpty(_parameter.MTHeadingText))
            {
                var objectifMT = new FormattedString();
                objectifMT.Spans.Add(new Span { Text = _parameter.MTHeadingText + " ", ForegroundColor = StyleService.TextMediumColor, FontSize = StyleService.TextSize });
                objectifMT.Spans.Add(new Span { Text = _parameter.MTValue.ToString(), ForegroundColor = StyleService.MainColor, FontSize = StyleService.TitleSize });
                objectifMT.Spans.Add(new Span { Text = " " + _parameter.MTTrailingText, ForegroundColor = StyleService.TextMediumColor, FontSize = StyleService.TextSize });
                ObjPatientsMT = objectifMT;

            }


        }
    }
}
